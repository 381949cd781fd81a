using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// The Sync tab: the introduction, the registration, then the briefcases and the PCs to sync
    /// with, a page of each at a time. Its DataContext is the SyncViewModel.
    /// </summary>
    public partial class SyncView : UserControl
    {
        public SyncView()
        {
            InitializeComponent();
        }

        private SyncViewModel ViewModel
        {
            get { return DataContext as SyncViewModel; }
        }

        private void OnGetStartedClicked(object sender, RoutedEventArgs e)
        {
            ViewModel.NavigateToRegisterPage();
        }

        private void OnRegisterClicked(object sender, RoutedEventArgs e)
        {
            ViewModel.Register();
        }

        private void OnBackClicked(object sender, RoutedEventArgs e)
        {
            ViewModel.NavigateBack();
        }

        /// <summary>
        /// Opens an unsaved briefcase; saving it creates the briefcase and its tile.
        /// </summary>
        private void OnNewBriefcaseClicked(object sender, RoutedEventArgs e)
        {
            SyncBriefcaseViewModel briefcase = ViewModel.CreateNewBriefcaseVM();
            BriefcaseManagementView view = new BriefcaseManagementView();
            view.DataContext = new SyncBriefcaseManagementViewModel(briefcase);
            view.Owner = Window.GetWindow(this);
            view.ShowDialog();
        }

        private void OnPreviousBriefcasesClicked(object sender, RoutedEventArgs e)
        {
            ZCBriefcases.CurrentItemIndex--;
        }

        private void OnNextBriefcasesClicked(object sender, RoutedEventArgs e)
        {
            ZCBriefcases.CurrentItemIndex++;
        }

        private void OnPreviousSyncDevicesClicked(object sender, RoutedEventArgs e)
        {
            ZCSyncDevices.CurrentItemIndex--;
        }

        private void OnNextSyncDevicesClicked(object sender, RoutedEventArgs e)
        {
            ZCSyncDevices.CurrentItemIndex++;
        }
    }
}
