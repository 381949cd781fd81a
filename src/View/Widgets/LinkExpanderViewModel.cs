using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Widgets
{
    /// <summary>
    /// The state of a LinkExpander: whether its sub panel is open.
    /// </summary>
    public class LinkExpanderViewModel : ViewModelBase
    {
        private bool subPanelExpanded;

        /// <summary>
        /// Gets or sets whether the sub panel is open.
        /// </summary>
        public bool SubPanelExpanded
        {
            get { return subPanelExpanded; }
            set
            {
                subPanelExpanded = value;
                OnPropertyChanged("SubPanelExpanded");
            }
        }
    }
}
