/*
 * Holds the slave sync job and the briefcase list for a sync invitation. It exposes the list it
 * was given through a read-only property; the job is stored but is not exposed here.
 */
using System.Collections.Generic;

using Intel.FileSync;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class SyncInviteViewModel : ViewModelBase
    {
        private SlaveSyncJob syncJob = null;
        private List<Briefcase> briefcases = null;

        public SyncInviteViewModel(SlaveSyncJob syncJob, List<Briefcase> briefcases)
        {
            this.syncJob = syncJob;
            this.briefcases = briefcases;
        }

        #region Properties
        public List<Briefcase> Briefcases
        {
            get { return this.briefcases; }
        }
        #endregion
    }
}
