using System;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded
{
    /// <summary>
    /// Interaction logic for AddLegacyDevicePushButtonContent.xaml
    /// </summary>
    public partial class AddLegacyDevicePushButtonContent : Grid, IDialogContents
    {
        /// <summary>
        /// All three panels start Hidden; AddLegacyDevicePushButtonDialog shows one at a time.
        /// </summary>
        public AddLegacyDevicePushButtonContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Dialog_AddLegacyDevicePushButton;
        }

        #region IDialogContents Members

        /// <summary>
        /// This content drives its own buttons, so the base dialog's three command buttons never
        /// accept for it.
        /// </summary>
        public bool IsBtn1Valid()
        {
            return false;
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

        #region Events and delegates

        /// <summary>
        /// Tag must hold the owning AddLegacyDevicePushButtonDialog, which the dialog's constructor
        /// sets; otherwise the cast throws.
        /// </summary>
        private void OnNearbyDevicesLinkClicked(object sender, EventArgs arg)
        {
            AddLegacyDevicePushButtonDialog dlg = (AddLegacyDevicePushButtonDialog)Tag;
            dlg.GotoNearbyDevices();
        }

        private void OnTryAgainLinkClicked(object sender, EventArgs arg)
        {
            AddLegacyDevicePushButtonDialog dlg = (AddLegacyDevicePushButtonDialog)Tag;
            dlg.TryAgain();
        }
        #endregion
    }
}
