using System.Collections.Generic;
using Intel.FileSync;
using System.Windows.Threading;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// Briefcase Resolution view model
    /// </summary>
    public class SyncBriefcaseNegotiateViewModel : ViewModelBase
    {
        /// <summary>
        /// The briefcase
        /// </summary>
        private Briefcase bc;

        public SyncBriefcaseNegotiateViewModel(Briefcase bc)
        {
            this.bc = bc;
        }

        /// <summary>
        /// Gets a list of view models for the briefcase items.
        /// </summary>
        /// <value>The briefcase items to negotiate.</value>
        public IEnumerable<SyncBriefcaseItemNegotiateViewModel> NegotiateItems
        {
            get
            {
                // A new list of new item view models is built on every read, so bindings get fresh
                // instances each time.
                List<SyncBriefcaseItemNegotiateViewModel> ret = new List<SyncBriefcaseItemNegotiateViewModel>();
                // Throws if the briefcase passed to the constructor was null; an empty briefcase
                // yields an empty list.
                foreach (BriefcaseItem i in bc.Items)
                {
                    ret.Add(new SyncBriefcaseItemNegotiateViewModel(i));
                }
                return ret;
            }
        }
    }
    /// <summary>
    /// Parameterless callback signature for closing a view.
    /// </summary>
    public delegate void CloseViewDelegate();
}
