/*
 * Drives one FileTransferService from the UI. The constructor forwards the service's Progress
 * events to ShowProgress on the window's dispatcher, sends its Log events to the application log
 * and TCF, and registers the service with TCF. The invitee's window hides the chooser and starts
 * receiving into App.DB.DownloadFolder at once. The invitor builds a list of paths, and Send
 * passes that list to SendItems. Cancel asks the service to stop, and any close is first rerouted
 * through Utilities.CloseServiceDialog by way of the closingThroughController flag.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.Service;
using Intel.Wireless.ComputeContinuum.Dashboard.TestForms;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// The window of one file transfer with a device: the invitor chooses files and folders and
    /// sends them, the invitee receives them into the download folder.
    /// </summary>
    public partial class FileTransferWindow : Window
    {
        private readonly FileTransferService transfer;
        /// <summary>
        /// Stays false until the first close attempt. After that, a later close passes through
        /// OnClosing unchanged.
        /// </summary>
        private bool closingThroughController;

        /// <summary>
        /// Opens the window of a connected file-transfer service.
        /// </summary>
        public FileTransferWindow(FileTransferService transfer, NodeViewModel remoteDVM, bool isInvitor)
        {
            InitializeComponent();
            this.transfer = transfer;
            // BeginInvoke queues ShowProgress on the window's dispatcher, so Progress can be
            // raised from any thread without the handler touching controls directly.
            transfer.Progress += (sender, e) => Dispatcher.BeginInvoke(new Action(() => ShowProgress(e.info)));
            transfer.Log += (sender, e) =>
            {
                Log.WriteToLog(e.text, Enum_LogEntrySeverity.LogInfo);
                TCF.Log("{0}", e.text);
            };
            TCF.SetService(transfer);

            // A null remote device gives an empty name, so the text reads "Send files to ".
            string name = remoteDVM == null ? string.Empty : remoteDVM.DisplayName;
            if (isInvitor)
            {
                PeerText.Text = "Send files to " + name;
            }
            else
            {
                PeerText.Text = "Receiving files from " + name + " into " + App.DB.DownloadFolder;
                ChoosePanel.Visibility = Visibility.Collapsed;
                ItemsList.Visibility = Visibility.Collapsed;
                CancelButton.IsEnabled = true;
                Animation.Visibility = Visibility.Visible;
                // Receiving starts in the constructor, before the window is shown; progress
                // updates wait in the dispatcher queue until it runs.
                transfer.Receive(App.DB.DownloadFolder);
            }
        }

        private void OnAddFilesClicked(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog { Multiselect = true };
            if (dialog.ShowDialog(this) == true)
            {
                AddItems(dialog.FileNames);
            }
        }

        private void OnAddFolderClicked(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    AddItems(new[] { dialog.SelectedPath });
                }
            }
        }

        private void AddItems(string[] paths)
        {
            // The Where is evaluated lazily, item by item after earlier adds. A path already
            // listed is skipped, and so is a repeat within the same selection.
            foreach (string path in paths.Where(p => !ItemsList.Items.Contains(p)))
            {
                ItemsList.Items.Add(path);
            }
            // Send is enabled only while the list holds at least one path.
            SendButton.IsEnabled = ItemsList.Items.Count > 0;
        }

        private void OnSendClicked(object sender, RoutedEventArgs e)
        {
            // The chooser is disabled so the list cannot change once sending starts; ToList passes
            // the service a separate list of the paths.
            ChoosePanel.IsEnabled = false;
            CancelButton.IsEnabled = true;
            Animation.Visibility = Visibility.Visible;
            transfer.SendItems(ItemsList.Items.Cast<string>().ToList());
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            transfer.Cancel();
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ShowProgress(FileTransferProgressInfo info)
        {
            StateText.Text = info.Current.ToString();
            CountsText.Text = string.Format("{0} of {1} files, {2} of {3} bytes", info.IncrementalFilesInPackage,
                info.TotalFilesInPackage, info.IncrementalBytesInPackage, info.TotalBytesInPackage);
            CurrentFileText.Text = info.CurrentFilename;
            // The bar takes a fraction, so 250 of 1000 bytes gives 0.25. A zero total gives 0
            // instead of a division by zero.
            TransferProgress.Value = info.TotalBytesInPackage == 0 ? 0 : (double)info.IncrementalBytesInPackage / info.TotalBytesInPackage;
            // Only Intermediate and WaitingToConnect count as running; every other state disables
            // Cancel and hides the animation.
            bool running = info.Current == FileTransferProgressInfo.State.Intermediate || info.Current == FileTransferProgressInfo.State.WaitingToConnect;
            CancelButton.IsEnabled = running;
            Animation.Visibility = running ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Closing goes through Utilities.CloseServiceDialog, which tells the service controller
        /// and then closes the window.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // On the first close, the close is cancelled, the transfer is stopped, the service is
            // removed from TCF, and closing is handed to CloseServiceDialog.
            if (!closingThroughController)
            {
                closingThroughController = true;
                e.Cancel = true;
                transfer.Cancel();
                TCF.RemoveService();
                Utilities.CloseServiceDialog(Enum_ServiceType.FileTransfer, this);
            }
            // The base handler runs on every close, whether or not this one was cancelled.
            base.OnClosing(e);
        }
    }
}
