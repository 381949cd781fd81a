using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Shows an invitation from another device; its DataContext is an InvitationDialogViewModel.
    /// </summary>
    public partial class InvitationDialogContent : DockPanel, IDialogContents
    {
        public InvitationDialogContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Dialog_Invitation;
        }

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        public bool IsBtn1Valid()
        {
            return true;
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
