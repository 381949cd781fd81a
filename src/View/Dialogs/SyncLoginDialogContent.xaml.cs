using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{

    /// <summary>
    /// Interaction logic for SyncLoginDialogContent.xaml
    /// </summary>
    public partial class SyncLoginDialogContent : DockPanel, IDialogContents
    {
        public SyncLoginDialogContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Default;
        }

        public SyncSecurityViewModel ViewModel
        {
            // Null when the DataContext is unset or is not a SyncSecurityViewModel, so callers
            // must check before use.
            get { return DataContext as SyncSecurityViewModel; }
        }
        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        /// <summary>
        /// Check if the content is valid to close the dialog: OK closes it only when the user name
        /// and password are right.
        /// </summary>
        public bool IsBtn1Valid()
        {
            return ViewModel.Login(Password.Password);
        }
        public bool IsBtn2Valid()
        {
            return true;
        }
        public bool IsBtn3Valid()
        {
            return true;
        }

        /// <summary>
        /// False leaves the first button enabled when the dialog opens.
        /// </summary>
        public bool DisableBtn1AtLaunch()
        {
            return false;
        }
    }
}
