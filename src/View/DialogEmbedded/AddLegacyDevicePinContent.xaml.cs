/*
 * Supplies the content panel that the PIN dialog hosts. It reports all three base-dialog buttons
 * as never valid, so the base dialog's own buttons never close it. It forwards its two link clicks
 * to the dialog stored in Tag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded
{
    /// <summary>
    /// Interaction logic for AddLegacyDevicePinContent.xaml
    /// </summary>
    public partial class AddLegacyDevicePinContent : Grid, IDialogContents
    {
        public AddLegacyDevicePinContent()
        {
            InitializeComponent();
            // The base dialog's help handlers read this topic when help is requested.
            DialogHelpTopic = HelpTopicsEnum.Dialog_AddLegacyDevicePin;
        }

        #region IDialogContents Members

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
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        #endregion

        #region Events and delegates

        private void OnNearbyDevicesLinkClicked(object sender, EventArgs arg)
        {
            // The cast throws unless Tag holds an AddLegacyDevicePinDialog, which that dialog's
            // constructor sets.
            AddLegacyDevicePinDialog dlg = (AddLegacyDevicePinDialog)Tag;
            dlg.GotoNearbyDevices();
        }

        private void OnTryAgainLinkClicked(object sender, EventArgs arg)
        {
            AddLegacyDevicePinDialog dlg = (AddLegacyDevicePinDialog)Tag;
            dlg.TryAgain();
        }
        #endregion
    }
}
