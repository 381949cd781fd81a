using Intel.FileSync;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// The options of one device's sync job. Changes reach the job only through SaveChanges.
    /// </summary>
    public class SyncOptionsViewModel : ViewModelBase
    {
        private MasterSyncJob syncJob;

        /// <summary>
        /// Starts from the job's current options.
        /// </summary>
        public SyncOptionsViewModel(MasterSyncJob syncJob)
        {
            this.syncJob = syncJob;
            this.ConflictResolution = syncJob.ConflictResolution;
        }

        /// <summary>
        /// What a sync does when a file changed on both PCs.
        /// </summary>
        public SyncConflictResolution ConflictResolution { get; set; }

        /// <summary>
        /// Writes the options to the job.
        /// </summary>
        public void SaveChanges()
        {
            this.syncJob.ConflictResolution = this.ConflictResolution;
        }
    }
}
