/*
 * Runs the PIN flow for adding a legacy device by switching visibility among four grids in the
 * content panel: the PIN form, an authenticating grid, and success and failure status grids. Next
 * asks the service controller to validate the PIN and, if it is accepted, starts a connection. The
 * service's status event then replaces the authenticating grid with a result grid. Handlers are
 * attached on Loaded and detached by CleanUp, which the dialog's own closing handlers call before
 * Close and the Closed handler calls again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded
{
    public class AddLegacyDevicePinDialog : BaseDialog
    {
        AddLegacyDevicePinContent _content = null;
        AddLegacyDevicePinViewModel _vm;

        #region Constructor
        /// <summary>
        /// All three base buttons are NONE, so the base button panel collapses and the content's
        /// own buttons drive the flow; the null contents are replaced below.
        /// </summary>
        public AddLegacyDevicePinDialog() :
            base((string)System.Windows.Application.Current.FindResource("Dlg_Title_AddLegacyDevice_PIN"), DialogButtonType.NONE, DialogButtonType.NONE, DialogButtonType.NONE, null)
        {
            Owner = App.MainWindow;
            _content = new AddLegacyDevicePinContent();
            _content.Tag = this;

            // The flow starts on the PIN form; the other grids become visible only as steps
            // complete.
            _content.gridPinForm.Visibility = Visibility.Visible;
            
            this.Loaded+=new RoutedEventHandler(AddLegacyDevicePinDialog_Loaded);

            _vm = new AddLegacyDevicePinViewModel();
            _content.DataContext = _vm;
            
            DialogContents.Content = _content;
            this.Closed += new EventHandler(AddLegacyDevicePinDialog_Closed);
        }

        private void AddLegacyDevicePinDialog_Closed(object sender, EventArgs e)
        {
            // A connection still pending when the dialog closes, e.g. by its close button, is
            // stopped.
            if (_content.gridPinAuthenticating.Visibility == Visibility.Visible)
            {
                App.ServiceController.StopConnectLegacyDevice();
            }
            // When a button path already ran CleanUp, this second call is harmless, because
            // removing a handler that is no longer subscribed does nothing.
            CleanUp();
        }

        private void AddLegacyDevicePinDialog_Loaded(object sender, RoutedEventArgs e)
        {
            _content.textboxPIN.Focus();
            _content.textboxPIN.SelectAll();
            // Next stays disabled until TextChanged sees non-empty text; that handler is attached
            // below, so text present at load does not enable it.
            _content.buttonPinFormNext.IsEnabled = false;

            _content.textboxPIN.TextChanged += new TextChangedEventHandler(textboxPIN_TextChanged);
            _content.buttonPinFormNext.Click += new RoutedEventHandler(buttonPinFormNext_Click);
            _content.buttonPinFormCancel.Click += new RoutedEventHandler(buttonPinFormCancel_Click);

            _content.buttonPinAuthCancel.Click += new RoutedEventHandler(buttonPinAuthCancel_Click);

            _content.buttonPinConnStatusOKSucceed.Click += new RoutedEventHandler(buttonPinConnStatusOKSucceed_Click);
            _content.buttonPinConnStatusOKFailed.Click += new RoutedEventHandler(buttonPinConnStatusOKFailed_Click);

            _content.textboxPIN.KeyDown += new KeyEventHandler(textboxPIN_KeyDown);
            
            // The subscription to the service event is made on Load and removed in CleanUp, which
            // also runs when the dialog closes.
            App.ServiceController.AddingLegacyDeviceConnectionStatusChangedEvent += new AddingLegacyDeviceConnectionStatusChangedDelegate(ServiceController_AddingLegacyDeviceConnectionStatusChangedEvent);
            
        }

        void textboxPIN_KeyDown(object sender, KeyEventArgs e)
        {
            // Return runs the Next handler directly whether or not the button is enabled; the
            // handler ignores its arguments, so nulls are passed.
            if (e.Key == Key.Return)
               buttonPinFormNext_Click(null, null);
        }

        void buttonPinConnStatusOKFailed_Click(object sender, RoutedEventArgs e)
        {
            CleanUp();
            Close();
        }

        void buttonPinConnStatusOKSucceed_Click(object sender, RoutedEventArgs e)
        {
            CleanUp();
            Close();
        }

        /// <summary>
        /// Ignores parameters and uses only the success flag to choose which result grid replaces
        /// the authenticating grid.
        /// </summary>
        void ServiceController_AddingLegacyDeviceConnectionStatusChangedEvent(bool isSucceed, object[] parameters)
        {
            _content.gridPinAuthenticating.Visibility = Visibility.Hidden;
            if (isSucceed)
            {
                _content.gridConnectionStatusSucceed.Visibility = Visibility.Visible;
            }
            else
            {
                _content.gridConnectionStatusFailed.Visibility = Visibility.Visible;
            }
        }

        void buttonPinFormCancel_Click(object sender, RoutedEventArgs e)
        {
            CleanUp();
            Close();
        }

        void buttonPinFormNext_Click(object sender, RoutedEventArgs e)
        {
            string pin = _content.textboxPIN.Text;
            // If the PIN is rejected, an error box owned by this dialog is shown and the form
            // stays up for another attempt.
            bool ret = App.ServiceController.ValidateLegacyDevicePIN(pin);
            if (ret)
            {
                // The authenticating grid is shown before the connect call, so closing the dialog
                // before a status arrives lets the Closed handler stop the connection.
                _content.gridPinForm.Visibility = Visibility.Hidden;
                _content.gridPinAuthenticating.Visibility = Visibility.Visible;
                App.ServiceController.ConnectLegacyDeviceViaPIN(pin);
            }
            else
            {
                MessageBoxView.ShowErrorMessageBox((string)Application.Current.FindResource("Dlg_AddLegacyDevicePin_ErrorMsg_InvalidPin"), this);
            }
        }

        void buttonPinConnStatusOK_Click(object sender, RoutedEventArgs e)
        {
            CleanUp();
            Close();
        }

        void buttonPinAuthCancel_Click(object sender, RoutedEventArgs e)
        {
            App.ServiceController.StopConnectLegacyDevice();
            // Hiding the grid after stopping keeps the Closed handler from stopping the connection
            // a second time.
            _content.gridPinAuthenticating.Visibility = Visibility.Hidden;

            CleanUp();
            Close();
        }

        /// <summary>
        /// Called from the content's try-again link; the form reappears with its previous text, and
        /// handlers stay attached because CleanUp is not called.
        /// </summary>
        public void TryAgain()
        {
            _content.gridConnectionStatusFailed.Visibility = Visibility.Hidden;
            _content.gridPinForm.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Switches the main window to the Nearby tab before closing.
        /// </summary>
        public void GotoNearbyDevices()
        {
            App.SelectTabItem(App.TabName.Nearby);
            CleanUp();
            Close();
        }

        #endregion Constructor

        void textboxPIN_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (_content.buttonPinFormNext != null)
                _content.buttonPinFormNext.IsEnabled = textbox.Text.Length > 0;
        }

        /// <summary>
        /// Each removal builds a new delegate for the same method and target, which compares equal
        /// to the one added on Loaded and so removes it.
        /// </summary>
        public void CleanUp()
        {
            _content.textboxPIN.TextChanged -= new TextChangedEventHandler(textboxPIN_TextChanged);
            _content.buttonPinFormNext.Click -= new RoutedEventHandler(buttonPinFormNext_Click);
            _content.buttonPinFormCancel.Click -= new RoutedEventHandler(buttonPinFormCancel_Click);

            _content.buttonPinAuthCancel.Click -= new RoutedEventHandler(buttonPinAuthCancel_Click);

            _content.buttonPinConnStatusOKSucceed.Click -= new RoutedEventHandler(buttonPinConnStatusOKSucceed_Click);
            _content.buttonPinConnStatusOKFailed.Click -= new RoutedEventHandler(buttonPinConnStatusOKFailed_Click);
           
            _content.textboxPIN.KeyDown -= new KeyEventHandler(textboxPIN_KeyDown);
            App.ServiceController.AddingLegacyDeviceConnectionStatusChangedEvent -= new AddingLegacyDeviceConnectionStatusChangedDelegate(ServiceController_AddingLegacyDeviceConnectionStatusChangedEvent);
        }
    }
}
