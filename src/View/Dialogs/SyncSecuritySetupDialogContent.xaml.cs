using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Sets the sync security's user name and password; its DataContext is a SyncSecurityViewModel.
    /// </summary>
    public partial class SyncSecuritySetupDialogContent : DockPanel, IDialogContents
    {
        public SyncSecuritySetupDialogContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Default;
        }

        private SyncSecurityViewModel ViewModel
        {
            get { return DataContext as SyncSecurityViewModel; }
        }

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        /// <summary>
        /// OK saves the user name and password, and closes the dialog only when they were saved.
        /// </summary>
        public bool IsBtn1Valid()
        {
            return ViewModel.SaveCredentials(Password.Password, ConfirmPassword.Password);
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
    }
}
