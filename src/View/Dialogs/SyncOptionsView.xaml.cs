/*
 * Window for editing the sync options held by the SyncOptionsViewModel in its DataContext. When
 * the DataContext changes, the radio buttons are set from the view model's ConflictResolution, and
 * each later radio check writes the resolution back. OK calls SaveChanges and then closes, while
 * Close only closes, so other settings reach SaveChanges only through OK. The window also opens a
 * sync security dialog, deletes stored sync credentials through App.SyncManager and routes Help
 * commands to DashboardHelp.
 */
using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded;
using System.Windows.Controls;
using Intel.FileSync;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using System.Windows.Input;


namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Interaction logic for SyncOptionsView.xaml
    /// </summary>
    public partial class SyncOptionsView : Window
    {
        public SyncOptionsView()
        {
            this.InitializeComponent();
            DataContextChanged += SyncOptionsView_DataContextChanged;
        }

        void SyncOptionsView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Maps the stored resolution to one radio button; Skip and any value not listed fall
            // to the default branch and check Skip. Checking a button here raises
            // HandleRadioChecked, which writes the same value back.
            switch (ViewModel.ConflictResolution)
            {
                case SyncConflictResolution.ReplaceWithLocal:
                    ReplaceLocal.IsChecked = true;
                    break;

                case SyncConflictResolution.ReplaceWithRemote:
                    ReplaceRemote.IsChecked = true;
                    break;

                case SyncConflictResolution.Rename:
                    ReplaceRename.IsChecked = true;
                    break;

                default:
                    Skip.IsChecked = true;
                    break;
            }
        }
        public SyncOptionsViewModel ViewModel
        {
            get
            {
                return this.DataContext as SyncOptionsViewModel;
            }
        }

        #region Events
        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            // Commit changes
            ViewModel.SaveChanges();

            Close();
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Help_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            DashboardHelp.Help_Executed(sender, e);
        }

        private void Help_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            DashboardHelp.Help_CanExecute(sender, e);
        }

        private void HandleShowSyncSecurity(object sender, RoutedEventArgs e)
        {
            SyncSecuritySetupDialogContent content = new SyncSecuritySetupDialogContent();
            // The security content gets its DataContext after the dialog is built but before
            // ShowDialog, so its bindings resolve before it appears. The dialog's result is not
            // read here.
            BaseDialog secSetupDlg = new BaseDialog("Sync Security",
                            DialogButtonType.Ok, DialogButtonType.Cancel, DialogButtonType.NONE, content);

            content.DataContext = new SyncSecurityViewModel(App.SyncManager);
            secSetupDlg.ShowDialog();
        }

        private void HandleDeleteSyncCredentials(object sender, RoutedEventArgs e)
        {
            App.SyncManager.DeleteCredentials();
        }
        
        private void HandleRadioChecked(object sender, RoutedEventArgs e)
        {
            // Ignores Checked events raised while the XAML is still loading, before the window is
            // initialized.
            if (this.IsInitialized)
            {
                // Starts at Skip, and later checks override earlier ones. With Rename checked the
                // result is Rename; with no button checked it stays Skip.
                SyncConflictResolution netResolution = SyncConflictResolution.Skip;
                if (ReplaceRename.IsChecked == true)
                    netResolution = SyncConflictResolution.Rename;
                if (ReplaceRemote.IsChecked == true)
                    netResolution = SyncConflictResolution.ReplaceWithRemote;
                if (ReplaceLocal.IsChecked == true)
                    netResolution = SyncConflictResolution.ReplaceWithLocal;

                ViewModel.ConflictResolution = netResolution;
            }
        }
        #endregion

    }
}
