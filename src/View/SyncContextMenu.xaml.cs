using Intel.Wireless.ComputeContinuum.Dashboard.Service;
using Intel.Wireless.ComputeContinuum.Dashboard.View;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
  /// <summary>
  /// Interaction logic for SyncContextMenu.xaml
  /// </summary>
  public partial class SyncContextMenu
  {
    public SyncContextMenu()
    {
      InitializeComponent();
    }

    private void HandleManageSyncDeviceExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs args)
    {
      SyncDeviceViewModel vm = args.Parameter as SyncDeviceViewModel;

      Dialogs.SyncSetupView setupDialog = new Dialogs.SyncSetupView();
      setupDialog.Owner = App.Current.MainWindow;
      ViewModel.SyncSetupViewModel setupVM
        = new ViewModel.SyncSetupViewModel(App.HomeViewModel.SyncViewModel, vm);
      setupDialog.DataContext = setupVM;
      // ShowDialog blocks until the setup dialog closes. Raising Briefcases afterwards makes the
      // device's list show whatever the dialog saved.
      setupDialog.ShowDialog();
      vm.UpdateBriefcases();
    }

    /// <summary>
    /// Starts a sync with the device: the preview window shows what will change, and its Start
    /// goes on to the activity window.
    /// </summary>
    private void HandleStartSyncExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs args)
    {
      SyncDeviceViewModel vm = args.Parameter as SyncDeviceViewModel;

      Dialogs.SyncPreviewView previewDialog = new Dialogs.SyncPreviewView();
      previewDialog.Owner = App.Current.MainWindow;
      previewDialog.DataContext = new SyncPreviewViewModel(vm.DeviceViewModel, vm.SyncJob);
      previewDialog.ShowDialog();
    }

    private void HandleStartSyncCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs args)
    {
      SyncDeviceViewModel vm = args.Parameter as SyncDeviceViewModel;
      // With no device as the parameter, the command is disabled rather than failing.
      if (vm == null)
      {
        args.CanExecute = false;
      }
      else
      {
        args.CanExecute = vm.DeviceViewModel.DVM.IsAvailable;
      }
    }

    private void HandleRemoveSyncDeviceExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs args)
    {
      SyncDeviceViewModel vm = args.Parameter as SyncDeviceViewModel;
      if (vm != null)
      {
        // This clears the device's sync flag; the refresh takes its tile off the Sync tab.
        vm.DeviceViewModel.Device.IsSyncDevice = false;
        App.HomeViewModel.Refresh();
      }
    }
  }
}
