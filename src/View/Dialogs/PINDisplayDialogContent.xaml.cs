using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Shows this PC's pairing PIN for another device; its DataContext is a PINDisplayDialogViewModel.
    /// </summary>
    public partial class PINDisplayDialogContent : DockPanel, IDialogContents
    {
        public PINDisplayDialogContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Dialog_PINDisplay;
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
