using Intel.FileSync;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.Properties;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
  /// <summary>
  /// View model for the sync page. It holds briefcases, sync devices, their pages and which part of
  /// the page is shown.
  /// </summary>
  public class SyncViewModel : ViewModelBase
  {
    private const int MaxBriefcaseCount = 8;
    private const int SyncDeviceCountPerPage = 4; // Setting this to non-four requires resizing the device boxes
    private const int BriefcaseCountPerPage = 4;
    private string DefaultBriefcaseNameFormat = "New Briefcase {0}";
    private HashSet<string> syncDeviceNameCache;
    private HomeViewModel homeViewModel;
    private bool showOfflineDevices;
    private SyncManager syncManager;
    private IEnumerable<DeviceNode> deviceNodes;

    private SyncPageView currentView;
    private Visibility showNoBriefcasesMsg = System.Windows.Visibility.Collapsed;
    private Visibility showNoSyncDevicesOfflineMsg;

    public SyncViewModel(HomeViewModel homeViewModel, SyncManager syncManager)
    {
      this.syncManager = syncManager;
      this.homeViewModel = homeViewModel;
      this.SyncDevices = new ObservableCollection<SyncDeviceViewModel>();
      this.Briefcases = new ObservableCollection<SyncBriefcaseViewModel>();
      this.PaginatedBriefcases = new ObservableCollection<List<SyncBriefcaseViewModel>>();
      this.PaginatedSyncDevices = new ObservableCollection<List<SyncDeviceViewModel>>();

      Settings settings = Settings.Default;

      this.currentView = SyncViewModel.SyncPageView.GettingStarted;
      // Registered users start on the main UI; everyone else starts on the introduction.
      if (!syncManager.IsRegistered)
      {
        this.currentView = SyncPageView.GettingStarted;
      }
      else
      {
        this.currentView = SyncPageView.MainUI;
      }

      this.ShowNoBriefcasesMsg = Visibility.Collapsed;
      this.ShowNoSyncDevicesOfflineMsg = Visibility.Collapsed;

      // Loading briefcases here sets the pages and the empty message before the first binding.
      this.RefreshBriefcases();

      // The library raises this on its own thread; the invitation is shown on the UI thread.
      syncManager.SyncRequested += (sender, e) =>
        Application.Current.Dispatcher.BeginInvoke(new Action(() => this.ShowSyncInvitation(e.SyncJob)));
    }

    /// <summary>
    /// Answers a sync another PC offers. When sync security is set, the user logs in first. The
    /// invitation lists the offered briefcases, whose folder locations the user picks; Accept
    /// starts the job, any other answer cancels it.
    /// </summary>
    private void ShowSyncInvitation(SlaveSyncJob job)
    {
      if (this.syncManager.SyncUserName != null)
      {
        SyncLoginDialogContent login = new SyncLoginDialogContent();
        login.DataContext = new SyncSecurityViewModel(this.syncManager);
        BaseDialog loginDialog = new BaseDialog("Sync Login", DialogButtonType.Ok, DialogButtonType.Cancel, DialogButtonType.NONE, login);
        loginDialog.Owner = Application.Current.MainWindow;
        loginDialog.ShowDialog();
        if (loginDialog.DialogResult != DialogButtonType.Ok)
        {
          job.CancelSync();
          return;
        }
      }

      SyncInvitationDialogContent content = new SyncInvitationDialogContent();
      content.DataContext = new SyncInviteViewModel(job, job.Briefcases.ToList());
      BaseDialog dialog = new BaseDialog("Sync Invitation", DialogButtonType.Accept, DialogButtonType.Decline, DialogButtonType.NONE, content);
      dialog.Owner = Application.Current.MainWindow;
      dialog.ShowDialog();
      if (dialog.DialogResult == DialogButtonType.Accept)
      {
        job.StartSync();
      }
      else
      {
        job.CancelSync();
      }
    }

    /// <summary>
    /// The Show* properties are derived from currentView, so the setter raises them too. Writing
    /// the field directly, as the constructor does, notifies nothing.
    /// </summary>
    private SyncPageView CurrentView
    {
      get { return this.currentView; }
      set
      {
        this.currentView = value;
        OnPropertyChanged("CurrentView");
        this.OnPropertyChanged("ShowIntroductionMsg"); // should be a composite ViewModel, but.. no time
        this.OnPropertyChanged("ShowRegistrationMsg");
        this.OnPropertyChanged("ShowMainSyncUI");
      }
    }

    public Visibility ShowNoBriefcasesMsg
    {
      get { return this.showNoBriefcasesMsg; }
      private set
      {
        if (this.showNoBriefcasesMsg != value)
        {
          this.showNoBriefcasesMsg = value;
          this.OnPropertyChanged("ShowNoBriefcasesMsg");
        }
      }
    }

    #region Briefcase Routines

    public Briefcase CreateNewBriefcase(string name)
    {
      HashSet<string> existingBCs = new HashSet<string>(this.syncManager.GetBriefcases().Select(b => b.Name));
      // Names go into a set, so the limit counts distinct names.
      if (existingBCs.Count() == SyncViewModel.MaxBriefcaseCount)
      {
        throw new InvalidOperationException("Maximum number of briefcases already reached. Cannot create a new one.");
      }

      Briefcase bc = this.syncManager.CreateBriefcase(name);
      // Refreshing keeps Briefcases, its pages and the empty message in step with the manager.
      this.RefreshBriefcases();
      return bc;
    }

    public void DeleteBriefcase(SyncBriefcaseViewModel briefcase)
    {
      App.SyncManager.DeleteBriefcase(briefcase.Briefcase);
      this.RefreshBriefcases();
    }

    /// <summary>
    /// Check to see if a new briefcase can be created
    /// </summary>
    public bool CanCreateNewBriefcase
    {
      get
      {
        // This reads the cached list, so it is only current after RefreshBriefcases.
        return (this.Briefcases.Count() < SyncViewModel.MaxBriefcaseCount);
      }
    }

    /// <summary>
    /// This returns an unsaved view model with no Briefcase. Its name is the first unused "New
    /// Briefcase i" for i from 0 to 7. With "New Briefcase 0" and "New Briefcase 1" taken, it gives
    /// "New Briefcase 2". If all eight are taken, the last one tried ("New Briefcase 7") is kept.
    /// The number is count + 1, so 3 existing briefcases give 4.
    /// </summary>
    public SyncBriefcaseViewModel CreateNewBriefcaseVM()
    {
      int bcNumber = (App.SyncManager.GetBriefcases().Count() + 1);
      HashSet<string> existingBCs = new HashSet<string>(this.syncManager.GetBriefcases().Select(b => b.Name));
      string aName = null;
      for (int i = 0; i < SyncViewModel.MaxBriefcaseCount; ++i)
      {
        aName = String.Format(DefaultBriefcaseNameFormat, i);
        if (!existingBCs.Contains(aName))
        {
          break;
        }
      }

      return new SyncBriefcaseViewModel(null, aName, bcNumber);
    }

    #endregion

    #region Registration Routines
    public string RegisterFirstName { get; set; }
    public string RegisterLastName { get; set; }
    public string RegisterEmail { get; set; }

    public void Register()
    {
      bool success = App.SyncManager.Register(RegisterFirstName, RegisterLastName, RegisterEmail);
      // Settings are written only when Register succeeds. The page moves to the main UI
      // whatever the result.
      if (success)
      {
        Settings settings = Settings.Default;
        settings.RegisterFirstName = this.RegisterFirstName;
        settings.RegisterLastName = this.RegisterLastName;
        settings.RegisterEmail = this.RegisterEmail;
        settings.IsRegistered = true;
        settings.Save();
      }

      this.CurrentView = SyncPageView.MainUI;
    }
    #endregion

    #region Visibility Routines

    public Visibility ShowNoSyncDevicesMsg
    {
      get {
        // Derived from SyncDevices.Count, so it refreshes only when UpdateUI raises it. The offline
        // message takes its place when every sync device is hidden as offline.
        return (this.SyncDevices.Count == 0 && this.showNoSyncDevicesOfflineMsg != Visibility.Visible ? Visibility.Visible : Visibility.Collapsed);
      }
    }

    public Visibility ShowNoSyncDevicesOfflineMsg
    {
      get { return this.showNoSyncDevicesOfflineMsg; }
      set
      {
        if (this.showNoSyncDevicesOfflineMsg != value)
        {
          this.showNoSyncDevicesOfflineMsg = value;
          this.OnPropertyChanged("ShowNoSyncDevicesOfflineMsg");
        }
      }
    }

    public Visibility ShowIntroductionMsg
    {
      get
      {
        return (this.currentView == SyncPageView.GettingStarted) ? Visibility.Visible : Visibility.Collapsed;
      }
    }

    public Visibility ShowRegistrationMsg
    {
      get
      {
        return (this.currentView == SyncPageView.Register) ? Visibility.Visible : Visibility.Collapsed;
      }
    }

    public Visibility ShowMainSyncUI
    {
      get
      {
        return (this.currentView == SyncPageView.MainUI) ? Visibility.Visible : Visibility.Collapsed;
      }
    }
  private void UpdateUI()
    {
      this.OnPropertyChanged("ShowNoSyncDevicesMsg");
      this.OnPropertyChanged("ShowNoSyncDevicesOfflineMsg");
    }

    #endregion

    private enum SyncPageView
    {
      GettingStarted,
      Register,
      MainUI,
    }

    /// <summary>
    /// Gets the list of active briefcases
    /// </summary>
    public ObservableCollection<List<SyncBriefcaseViewModel>> PaginatedBriefcases { get; private set; }

    public ObservableCollection<List<SyncDeviceViewModel>> PaginatedSyncDevices { get; private set; }

    public void NavigateToRegisterPage()
    {
      this.CurrentView = SyncViewModel.SyncPageView.Register;
    }

    public void NavigateBack()
    {
      App.HomeView.DeviceTabs.NavigateToPreviousTab();
    }

    /// <summary>
    /// This rebuilds SyncDevices from the nodes flagged as sync devices, each with the job for its
    /// device UID, then regroups them into pages.
    /// </summary>
    public void RefreshDevices(IEnumerable<DeviceNode> nodes)
    {
      this.deviceNodes = nodes;
      this.SyncDevices.Clear();
      bool offlineHidden = false;

      foreach (DeviceNode node in nodes)
      {
        if (node.Device.IsSyncDevice)
        {
          // Offline devices are listed only while ShowOfflineDevices is on.
          if (!node.DVM.IsAvailable && !this.ShowOfflineDevices)
          {
            offlineHidden = true;
            continue;
          }
          MasterSyncJob syncJob = this.syncManager.GetSyncJob(node.Device.MiniDashDevice.DeviceUID);
          SyncDeviceViewModel vm = new SyncDeviceViewModel(this, node, syncJob);
          this.SyncDevices.Add(vm);
        }
      }

      this.PaginatedSyncDevices.Clear();
      foreach (List<SyncDeviceViewModel> items in this.SyncDevices.GetPages(SyncViewModel.SyncDeviceCountPerPage))
      {
        this.PaginatedSyncDevices.Add(items);
      }

      // If BeginRefreshSyncDeviceList takes too long, some devices are shown to not be Synced with a device that's currently being synced
      // UI Effect: Shows non-synced device as not synchronized for a brief moment
      UpdateSyncDevicesFromCache();
      // The cached names are applied first so the flags show the last known state while the
      // background refresh runs.
      BeginRefreshSyncDeviceList();
      this.ShowNoSyncDevicesOfflineMsg = (offlineHidden && this.SyncDevices.Count == 0) ? Visibility.Visible : Visibility.Collapsed;
      this.UpdateUI();
    }

    public IEnumerable<SyncBriefcaseViewModel> GetBriefcaseVMs()
    {
      return this.Briefcases;
    }

    public SyncBriefcaseViewModel GetBriefcaseVM(Briefcase bc)
    {
      return this.Briefcases.FirstOrDefault(i => i.Briefcase.Equals(bc));
    }

    /// <summary>
    /// Refresh from local briefcases.
    /// </summary>
    public void RefreshBriefcases()
    {
      IEnumerable<Briefcase> briefcases = this.syncManager.GetBriefcases();
      this.Briefcases.Clear();

      // Add briefcase-name pairs for easy display and faster access
      int gridNum = 0;
      foreach (Briefcase bc in briefcases)
      {
        // Grid numbers start at 0 and follow the order the manager returns.
        this.Briefcases.Add(new SyncBriefcaseViewModel(bc, bc.Name, gridNum++));
      }

      this.PaginatedBriefcases.Clear();
      foreach (List<SyncBriefcaseViewModel> items in this.Briefcases.GetPages(SyncViewModel.BriefcaseCountPerPage))
      {
        this.PaginatedBriefcases.Add(items);
      }

      this.ShowNoBriefcasesMsg = (this.Briefcases.Any()) ? Visibility.Collapsed : Visibility.Visible;
      // The device tiles list the new view models, and no longer a deleted briefcase.
      foreach (SyncDeviceViewModel device in this.SyncDevices)
      {
        device.UpdateBriefcases();
      }
    }

    private void UpdateSyncDevicesFromCache()
    {
      // Before the first background refresh completes, the cache is empty, so every device shows
      // as not sync-enabled.
      if (syncDeviceNameCache == null)
      {
        syncDeviceNameCache = new HashSet<string>();
      }
      foreach (SyncDeviceViewModel vm in SyncDevices)
      {
        string syncName = vm.DeviceViewModel.Device.MiniDashDevice.Name;
        // Matching is by device name, not UID.
        vm.IsSyncEnabled = syncDeviceNameCache.Contains(syncName);
      }
    }

    private void BeginRefreshSyncDeviceList()
    {
      // Queued on the thread pool so querying the manager does not block the caller.
      ThreadPool.QueueUserWorkItem(RefreshSyncDeviceList);
    }

    /// <summary>
    /// Updates the cache, which is used to update device widgets
    /// </summary>
    /// <param name="state"></param>
    private void RefreshSyncDeviceList(object state)
    {
      List<string> syncDeviceNames = syncManager.GetSyncDeviceNames().ToList();
      // This runs on a pool thread. The set is swapped whole rather than edited in place; the
      // devices are read on the UI thread, which alone changes SyncDevices.
      syncDeviceNameCache = new HashSet<string>(syncDeviceNames);
      Application.Current.Dispatcher.BeginInvoke(new Action(UpdateSyncDevicesFromCache));
    }

    public bool ShowOfflineDevices
    {
      get { return this.showOfflineDevices; }
      set
      {
        if (this.showOfflineDevices != value)
        {
          this.showOfflineDevices = value;
          this.OnPropertyChanged("ShowOfflineDevices");
          this.RefreshDevices(this.deviceNodes);
        }
      }
    }
    public ObservableCollection<SyncDeviceViewModel> SyncDevices { get; private set; }
    public ObservableCollection<SyncBriefcaseViewModel> Briefcases { get; private set; }
  }
}
