using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Chooses the folder received files go to; its DataContext is a SetDownloadFolderDialogViewModel.
    /// </summary>
    public partial class SetDownloadFolderDialogContent : DockPanel, IDialogContents
    {
        public SetDownloadFolderDialogContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Dialog_SetDownloadFolder;
        }

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        /// <summary>
        /// OK is valid when the folder exists and files can be written in it; otherwise an error
        /// box says what is wrong.
        /// </summary>
        public bool IsBtn1Valid()
        {
            string folder = FolderBox.Text;
            string message;
            switch (Utilities.IsDownloadFolderValid(folder))
            {
                case Utilities.FolderStatusEnum.Ok:
                    return true;
                case Utilities.FolderStatusEnum.NotSpecified:
                    message = "Choose a folder for the files you receive.";
                    break;
                case Utilities.FolderStatusEnum.DoesNotExist:
                    message = string.Format("The folder {0} does not exist. Choose another folder.", folder);
                    break;
                default:
                    message = string.Format("Files can't be saved in {0}. Choose another folder.", folder);
                    break;
            }
            ErrorView.ShowErrorMessage(this, message);
            return false;
        }

        public bool IsBtn2Valid()
        {
            return true;
        }

        public bool IsBtn3Valid()
        {
            return true;
        }

        public bool DisableBtn1AtLaunch()
        {
            return false;
        }

        private void OnBrowseClicked(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.SelectedPath = FolderBox.Text;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FolderBox.Text = dialog.SelectedPath;
                }
            }
        }
    }
}
