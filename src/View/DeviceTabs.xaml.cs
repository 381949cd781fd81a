using System.Windows.Controls;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// The tabs of the main window: Nearby, Favourites, What can I do now and Sync.
    /// </summary>
    public partial class DeviceTabs : UserControl
    {
        private int previousIndex;
        private int currentIndex;

        public DeviceTabs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Goes back to the tab shown before the current one.
        /// </summary>
        public void NavigateToPreviousTab()
        {
            tabControl.SelectedIndex = previousIndex;
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source == tabControl && tabControl.SelectedIndex != currentIndex)
            {
                previousIndex = currentIndex;
                currentIndex = tabControl.SelectedIndex;
            }
        }
    }
}
