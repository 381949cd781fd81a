/*
 * Backs the sync setup dialog for one device. The constructor copies the job's direction and
 * briefcases into editable state and offers every known briefcase as a check-box item. Checking or
 * unchecking an item adds its briefcase to SyncBriefcases or removes it. Save writes the direction
 * and the selected set back into the master sync job; until then the job is left unchanged.
 */
using Intel.FileSync;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
  public class BriefcaseListItem
  {
    private bool isSelected;
    private SyncSetupViewModel vm;

    /// <summary>
    /// The briefcase in the list item
    /// </summary>
    public SyncBriefcaseViewModel Briefcase { get; private set; }

    /// <summary>
    /// Represents the state of the check box next to the briefcase name
    /// </summary>
    public bool IsSelected
    {
      get { return this.isSelected; }
      set
      {
        // Only a real change touches SyncBriefcases, so setting the same value twice adds no
        // duplicate.
        if (this.isSelected != value)
        {
          this.isSelected = value;
          if (this.isSelected)
          {
            this.vm.SyncBriefcases.Add(this.Briefcase);
          }
          else
          {
            this.vm.SyncBriefcases.Remove(this.Briefcase);
          }
        }
      }
    }

    public BriefcaseListItem(SyncSetupViewModel vm, SyncBriefcaseViewModel bc, bool isSelected)
    {
      this.vm = vm;
      this.Briefcase = bc;
      // Sets the field, not the property, so the starting state adds nothing to SyncBriefcases,
      // which the constructor has already filled.
      this.isSelected = isSelected;
    } 
  }

  public class SyncSetupViewModel : ViewModelBase
  {
    private SyncViewModel syncVM;

    /// <summary>
    /// View model of the device that the setup is for
    /// </summary>
    public SyncDeviceViewModel DeviceViewModel { get; private set; }

    /// <summary>
    /// View model for the sync device to set sync briefcases
    /// </summary>
    public ObservableCollection<SyncBriefcaseViewModel> SyncBriefcases { get; private set; }

    /// <summary>
    /// View model for the briefcase list, where check boxes define the state
    /// </summary>
    public ObservableCollection<BriefcaseListItem> BriefcaseListItems { get; private set; }

    public SyncDirection SyncDirection { get; set; }

    public DeviceNode LocalDevice
    {
      get { return App.HomeViewModel.LocalDevice; }
    }

    public DeviceNode RemoteDevice { get; private set; }

    public SyncViewModel SyncViewModel
    {
      get { return this.syncVM; }
    }

    public SyncSetupViewModel(SyncViewModel syncVM, SyncDeviceViewModel deviceVM)
    {
      this.syncVM = syncVM;
      this.RemoteDevice = deviceVM.DeviceViewModel;
      this.DeviceViewModel = deviceVM;
      this.SyncBriefcases = new ObservableCollection<SyncBriefcaseViewModel>();
      this.BriefcaseListItems = new ObservableCollection<BriefcaseListItem>();

      this.SyncDirection = deviceVM.SyncJob.SyncDirection;
      // Records the job's briefcases so that each list item below starts checked exactly when its
      // briefcase is already in the job.
      HashSet<Briefcase> existingBCs = new HashSet<Briefcase>();
      foreach (Briefcase bc in this.DeviceViewModel.SyncJob.Briefcases)
      {
        // GetBriefcaseVM returns null when no view model matches; that null is still added, and
        // Save skips it.
        SyncBriefcaseViewModel bcVM = App.HomeViewModel.SyncViewModel.GetBriefcaseVM(bc);
        this.SyncBriefcases.Add(bcVM);
        existingBCs.Add(bc);
      }

      foreach (SyncBriefcaseViewModel bcVM in App.HomeViewModel.SyncViewModel.GetBriefcaseVMs())
      {
        bool isSelected = existingBCs.Contains(bcVM.Briefcase);
        this.BriefcaseListItems.Add(new BriefcaseListItem(this, bcVM, isSelected));
      }
    }

    public void Save()
    {
      this.DeviceViewModel.SyncJob.SyncDirection = this.SyncDirection;
      
      MasterSyncJob sj = this.DeviceViewModel.SyncJob;
      // ToList takes a copy first, so the loop does not enumerate the collection that
      // RemoveBriefcase changes.
      foreach (Briefcase bc in sj.Briefcases.ToList())
      {
        sj.RemoveBriefcase(bc);
      }

      // The job is rebuilt from the selected set in its order. For example, with A and B in the
      // job and B then C checked, A is removed and the job ends with B, C.
      foreach (SyncBriefcaseViewModel vm in this.SyncBriefcases)
      {
        if (vm != null)
        {
          sj.AddBriefcase(vm.Briefcase);
        }
      }
    }
  }
}
