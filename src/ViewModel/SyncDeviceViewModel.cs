/*
 * Pairs a device node with its master sync job for the Sync tab, and lists that job's briefcases
 * as the view models held by the shared SyncViewModel. UpdateBriefcases raises the change notice
 * so bindings read the list again.
 */
using Intel.FileSync;
using System.Collections.Generic;
using System.Linq;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
  public class SyncDeviceViewModel : ViewModelBase
  {
    private SyncViewModel syncVM;

    public MasterSyncJob SyncJob { get; private set; }
    public DeviceNode DeviceViewModel { get; private set; }

    public SyncDeviceViewModel(SyncViewModel syncVM, DeviceNode device, MasterSyncJob syncJob)
    {
      this.syncVM = syncVM;
      this.SyncJob = syncJob;
      this.DeviceViewModel = device;
    }

    /// <summary>
    /// Whether this device is selected to be synced with
    /// </summary>
    public bool IsSyncEnabled { get; set; }

    public void UpdateBriefcases()
    {
      this.OnPropertyChanged("Briefcases");
    }

    public IEnumerable<SyncBriefcaseViewModel> Briefcases
    {
      get
      {
        foreach (Briefcase bc in this.SyncJob.Briefcases)
        {
          // A job briefcase with no matching view model in syncVM.Briefcases is skipped; the
          // iterator rebuilds the list on each read.
          SyncBriefcaseViewModel bcVM = this.syncVM.Briefcases.FirstOrDefault(i => i.Briefcase == bc);
          if (bcVM != null)
          {
             yield return bcVM;
          }
        }
      }
    }
  }
}
