using System;
using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Edits the folders and files of a briefcase; its DataContext is a
    /// SyncBriefcaseManagementViewModel. ShowDialog returns true once the briefcase is saved.
    /// </summary>
    public partial class BriefcaseManagementView : Window
    {
        public BriefcaseManagementView()
        {
            InitializeComponent();
        }

        private SyncBriefcaseManagementViewModel ViewModel
        {
            get { return DataContext as SyncBriefcaseManagementViewModel; }
        }

        private void OnAddFolderClicked(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ViewModel.AddFolder(dialog.SelectedPath);
            }
        }

        private void OnAddFileClicked(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Multiselect = true;
            if (dialog.ShowDialog(this) == true)
            {
                foreach (string file in dialog.FileNames)
                {
                    ViewModel.AddFile(file);
                }
            }
        }

        private void OnDeleteItemClicked(object sender, RoutedEventArgs e)
        {
            SyncBriefcaseItemViewModel item = ItemList.SelectedItem as SyncBriefcaseItemViewModel;
            if (item != null)
            {
                ViewModel.DeleteItem(item);
            }
        }

        /// <summary>
        /// A new briefcase is created on its first save, which fails when the name is taken or
        /// the most briefcases already exist; the window then stays open with the error shown.
        /// </summary>
        private void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ViewModel.Save();
            }
            catch (InvalidOperationException ex)
            {
                MessageBoxView.ShowErrorMessageBox(ex.Message, this);
                return;
            }
            DialogResult = true;
        }
    }
}
