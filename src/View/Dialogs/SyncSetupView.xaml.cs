/*
 * Code-behind for a dialog that edits sync setup through a SyncSetupViewModel taken from
 * DataContext. When the DataContext changes, the sync-direction combo box is set from the view
 * model. When the user changes the selection, the chosen direction is written back, so the two
 * stay mirrored. The OK and save buttons call Save on the view model before closing, while the
 * close button closes without saving. Other handlers open child dialogs for a new briefcase and
 * for sync options, and pass help commands on to DashboardHelp.
 */
using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Properties;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using System.Windows.Input;
using System.Collections.Generic;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using Intel.FileSync;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Interaction logic for SyncSetupView.xaml
    /// </summary>
    public partial class SyncSetupView : Window
    {
        /// <summary>
        /// Null whenever DataContext is not a SyncSetupViewModel, because the as cast returns null
        /// instead of throwing.
        /// </summary>
        public SyncSetupViewModel ViewModel
        {
            get
            {
                return DataContext as SyncSetupViewModel;
            }
        }
        public SyncSetupView()
        {
            InitializeComponent();
            // The combo box is synced only when DataContext changes, so a DataContext already set
            // before this subscription leaves it at its XAML default.
            DataContextChanged += new DependencyPropertyChangedEventHandler(SyncSetupView_DataContextChanged);
        }

        void SyncSetupView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SetSyncDirection();
        }

        /// <summary>
        /// Maps the enum onto the three named ComboBoxItems. A value outside the three cases leaves
        /// the current selection as it is.
        /// </summary>
        private void SetSyncDirection()
        {
            var cb = SyncDirection;
            switch (ViewModel.SyncDirection)
            {
                case Intel.FileSync.SyncDirection.BIDIRECTIONAL:
                    cb.SelectedItem = BiDirectional;
                    break;
                case Intel.FileSync.SyncDirection.TO_REMOTE:
                    cb.SelectedItem = ToRemote;
                    break;
                case Intel.FileSync.SyncDirection.TO_LOCAL:
                    cb.SelectedItem = ToLocal;
                    break;
            }
        }

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            ViewModel.Save();
            Close();
        }

        private void OnSaveSyncClicked(object sender, RoutedEventArgs e)
        {
            ViewModel.Save();
            Close();
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DashboardHelp.Help_Executed(sender, e);
        }

        private void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            DashboardHelp.Help_CanExecute(sender, e);
        }

        private void HandleCreateNewBriefcaseClicked(object sender, RoutedEventArgs e)
        {
            // The new briefcase is added to BriefcaseListItems here only when the management
            // dialog returns true, so cancelling leaves the list unchanged.
            SyncBriefcaseViewModel briefcase = ViewModel.SyncViewModel.CreateNewBriefcaseVM();
            SyncBriefcaseManagementViewModel vm = new SyncBriefcaseManagementViewModel(briefcase);

            BriefcaseManagementView view = new BriefcaseManagementView() { DataContext = vm, Owner = this };
            if (view.ShowDialog() == true)
            {
                ViewModel.BriefcaseListItems.Add(new BriefcaseListItem(ViewModel, briefcase, false));
            }
        }

        private void OnOptionsClicked(object sender, RoutedEventArgs e)
        {
            var view = new SyncOptionsView();
            // The options dialog works on the device's SyncJob itself, and its dialog result is
            // not checked.
            var optionsViewModel = new SyncOptionsViewModel(ViewModel.DeviceViewModel.SyncJob);

            view.DataContext = optionsViewModel;
            view.ShowDialog();
        }

        /// <summary>
        /// Compares SelectedItem by reference against the named items, the reverse of
        /// SetSyncDirection. The null check covers selection changes raised while no view model is
        /// attached.
        /// </summary>
        private void OnSyncDirectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = sender as ComboBox;
            if (ViewModel != null)
            {
                if (cb.SelectedItem == BiDirectional)
                {
                    ViewModel.SyncDirection = Intel.FileSync.SyncDirection.BIDIRECTIONAL;
                }
                else if (cb.SelectedItem == ToRemote)
                {
                    ViewModel.SyncDirection = Intel.FileSync.SyncDirection.TO_REMOTE;
                }
                else if (cb.SelectedItem == ToLocal)
                {
                    ViewModel.SyncDirection = Intel.FileSync.SyncDirection.TO_LOCAL;
                }
            }
        }
    }
}
