using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded
{
    /// <summary>
    /// Interaction logic for AddLegacyDeviceMethodsContent.xaml
    /// </summary>
    public partial class AddLegacyDeviceMethodsContent : StackPanel, IDialogContents
    {
        /// <summary>
        /// The three method buttons are wired by AddLegacyDeviceMethodsDialog.
        /// </summary>
        public AddLegacyDeviceMethodsContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Dialog_AddLegacyDeviceMethods;
        }

        #region IDialogContents Members

        /// <summary>
        /// Button 1 is the dialog's Close button, so it is always allowed to close.
        /// </summary>
        public bool IsBtn1Valid()
        {
            return true;
        }

        public bool IsBtn2Valid()
        {
            return false;
        }

        public bool IsBtn3Valid()
        {
            return false;
        }

        public bool DisableBtn1AtLaunch()
        {
            return false;
        }

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        #endregion
    }
}
