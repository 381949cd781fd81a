/*
 * Shows modal message boxes in two ways: a plain error box over a given window, and boxes chosen
 * by a MessageBoxContentType, whose text comes from GetMessage. A content type that GetDontShowKey
 * maps to a key gets a "don't show again" check box. Show skips the box entirely when that key is
 * already in the comma-separated Settings.Default.DontShowAgain string, and checking the box
 * appends the key and saves the settings. Both paths report whether the box closed with
 * DialogResult true, which only OnOkClicked sets.
 */
using System.Linq;
using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.Properties;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// The dashboard's message boxes: an error text, or one of the boxes of MessageBoxContentType,
    /// some of which offer "don't show this message again".
    /// </summary>
    public partial class MessageBoxView : Window
    {
        /// <summary>
        /// Both entry points build the box here. WPF throws when Owner is a window that has never
        /// been shown, so a null or hidden owner leaves the box without an owner.
        /// </summary>
        private MessageBoxView(string message, Window owner)
        {
            InitializeComponent();
            MessageText.Text = message;
            if (owner != null && owner.IsVisible)
            {
                Owner = owner;
            }
        }

        /// <summary>
        /// Shows an error message over a window.
        /// </summary>
        public static bool ShowErrorMessageBox(string message, Window owner)
        {
            // ShowDialog returns bool?, so comparing with true turns both false and null into
            // false; closing with the close box returns false.
            return new MessageBoxView(message, owner) { Title = "Error" }.ShowDialog() == true;
        }

        /// <summary>
        /// Shows the box of a content type, unless the user chose not to see it again. Returns
        /// true when the user answered OK (or the box was not shown).
        /// </summary>
        public static bool Show(MessageBoxContentType contentType)
        {
            DontShowThisMessageAgainEnum dontShowKey = GetDontShowKey(contentType);
            // A null setting becomes an empty string, which splits into one empty entry;
            // "HotSpot,ICS" splits into "HotSpot" and "ICS".
            string[] hidden = (Settings.Default.DontShowAgain ?? "").Split(',');
            // Boxes keyed None are never skipped. Returning true makes a hidden box count as
            // answered OK, so a caller that waits for agreement goes ahead.
            if (dontShowKey != DontShowThisMessageAgainEnum.None && hidden.Contains(dontShowKey.ToString()))
            {
                return true;
            }

            // Content-type boxes are always placed over App.MainWindow.
            MessageBoxView box = new MessageBoxView(GetMessage(contentType), App.MainWindow);
            if (dontShowKey != DontShowThisMessageAgainEnum.None)
            {
                box.DontShowAgainCheckBox.Visibility = Visibility.Visible;
            }
            // Only these two types get Cancel, letting the user refuse; for them a refusal makes
            // Show return false.
            if (contentType == MessageBoxContentType.PanVersionMissingOrOutOfDate || contentType == MessageBoxContentType.HotspotSettings)
            {
                box.CancelButton.Visibility = Visibility.Visible;
            }
            bool ok = box.ShowDialog() == true;
            // The choice is saved whichever button closed the box.
            if (box.DontShowAgainCheckBox.IsChecked == true)
            {
                // Empty entries are dropped before the key is appended, so an empty setting
                // becomes "HotSpot" rather than ",HotSpot". A key already in the list never
                // reaches this point, because its box was skipped.
                Settings.Default.DontShowAgain = string.Join(",", hidden.Where(h => h.Length > 0).Concat(new[] { dontShowKey.ToString() }));
                Settings.Default.Save();
            }
            return ok;
        }

        /// <summary>
        /// Types not listed map to None and so can never be hidden; for example CannotTurnICSOn
        /// maps to ICS, but CannotConnectInvalidChannel maps to None.
        /// </summary>
        private static DontShowThisMessageAgainEnum GetDontShowKey(MessageBoxContentType contentType)
        {
            switch (contentType)
            {
                case MessageBoxContentType.HotspotSettings: return DontShowThisMessageAgainEnum.HotSpot;
                case MessageBoxContentType.Welcome: return DontShowThisMessageAgainEnum.Tutorial;
                case MessageBoxContentType.PanVersionMissingOrOutOfDate: return DontShowThisMessageAgainEnum.PanVersionPrompt;
                case MessageBoxContentType.CannotTurnICSOnBecauseNoInternetConnectedNetworkAvailable: return DontShowThisMessageAgainEnum.ICSNoInternetConnectedNetwork;
                case MessageBoxContentType.CannotTurnICSOn: return DontShowThisMessageAgainEnum.ICS;
                default: return DontShowThisMessageAgainEnum.None;
            }
        }

        /// <summary>
        /// CannotTurnICSOn and any unlisted type fall to the default, generic Internet sharing
        /// text.
        /// </summary>
        private static string GetMessage(MessageBoxContentType contentType)
        {
            switch (contentType)
            {
                case MessageBoxContentType.HotspotSettings:
                    return "Changing the hotspot settings disconnects the devices that use the hotspot now.";
                case MessageBoxContentType.Welcome:
                    return "Welcome. Nearby devices are listed on the Nearby Devices tab; right-click a device to chat with it or send it files, or add it to your favorites.";
                case MessageBoxContentType.CannotTurnWirelessOnBecauseAdapterIsNotEnabled:
                    return "Wireless can't be turned on because the wireless adapter is not enabled.";
                case MessageBoxContentType.CannotTurnWirelessOnBecauseHWRadioSwitchIsOff:
                    return "Wireless can't be turned on because the wireless switch of this PC is off.";
                case MessageBoxContentType.CannotTurnICSOnBecauseNoInternetConnectedNetworkAvailable:
                    return "Internet sharing can't be turned on because this PC is not connected to the Internet.";
                case MessageBoxContentType.CannotConnectInvalidChannel:
                    return "The device can't be connected because it uses a channel this PC can't use.";
                case MessageBoxContentType.CannotConnectNoCommonChannel:
                    return "The device can't be connected: this PC and the device have no channel in common, or the device is out of reach.";
                case MessageBoxContentType.PanVersionMissingOrOutOfDate:
                    return "The wireless device library is missing or out of date. Install the latest version.";
                default:
                    return "Internet sharing can't be turned on.";
            }
        }

        /// <summary>
        /// Setting DialogResult closes the modal box and makes ShowDialog return true.
        /// </summary>
        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
