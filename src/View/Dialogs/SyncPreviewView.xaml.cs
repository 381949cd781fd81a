/*
 * Preview window for a sync run, driven by the SyncPreviewViewModel in its DataContext. Each way
 * out either starts the sync (the Start button or the view model's SyncContinue event) or cancels
 * it, then closes. The started flag tells the Closed handler whether the window left through a
 * start; if it did not, the handler cancels.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Interaction logic for SyncPreviewView.xaml
    /// </summary>
    public partial class SyncPreviewView : Window
    {
        public SyncPreviewView()
        {
            this.InitializeComponent();
            this.Loaded += SyncPreviewView_Loaded;
            // Closed without Start (the title bar, Alt+F4), the window cancels the sync, so the
            // job's preview does not wait for an answer forever.
            this.Closed += (s, e) => { if (!started) ViewModel.CancelSync(); };
        }

        /// <summary>
        /// Set before StartSync and Close on both start paths. Close raises Closed right away, so
        /// the flag must already be true or the handler would cancel the sync just started.
        /// </summary>
        private bool started;

        void SyncPreviewView_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribed on Loaded rather than in the constructor, because ViewModel reads the
            // DataContext, which is null until it is assigned.
            ViewModel.SyncContinue += OnSyncContinue;
        }

        void OnSyncContinue(object sender, EventArgs e)
        {
            // Dispatcher.Invoke runs the start and Close on the window's own thread, which Close
            // needs, whatever thread raises SyncContinue.
            this.Dispatcher.Invoke((Action)delegate()
            {
                started = true;
                ViewModel.StartSync();
                Close();
            });
        }

        private void ErrorCallback(Exception ex)
        {
            ViewModel.CancelSync();
            Close();
        }

        public SyncPreviewViewModel ViewModel
        {
            get
            {
                return this.DataContext as SyncPreviewViewModel;
            }
        }
        #region Events
        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            ViewModel.CancelSync();
            Close();
        }

        private void Help_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Common.DashboardHelp.Help_Executed(sender, e);
        }

        private void Help_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            Common.DashboardHelp.Help_CanExecute(sender, e);
        }

        private void HandleCancelClick(object sender, RoutedEventArgs e)
        {
            ViewModel.CancelSync();
            Close();
        }

        private void HandleStartSyncClick(object sender, RoutedEventArgs e)
        {
            started = true;
            ViewModel.StartSync();
            Close();
        }

        private void HandleCancelSyncClick(object sender, RoutedEventArgs e)
        {
            ViewModel.CancelSync();
            Close();
        }
        #endregion
    }
}
