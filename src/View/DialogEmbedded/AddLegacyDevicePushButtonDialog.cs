/*
 * Runs a push-button connection to a legacy device through App.ServiceController and shows
 * searching, succeeded or failed panels as status events arrive. The constructor builds the
 * content and view model, and Loaded wires the button clicks and the status event before starting
 * the connection. Each button that closes the dialog detaches those handlers through CleanUp, and
 * Closed does too. The visibility of the searching panel marks a search still running, which
 * Closed then stops. TryAgain restarts from the failed state with the handlers still attached.
 */
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded
{
    public class AddLegacyDevicePushButtonDialog : BaseDialog
    {
        AddLegacyDevicePushButtonContent _content;
        AddLegacyDevicePushButtonViewModel _vm;
        public AddLegacyDevicePushButtonDialog() : base((string)Application.Current.FindResource("Dlg_Title_AddLegacyDevice_PushButton"), DialogButtonType.NONE, DialogButtonType.NONE, DialogButtonType.NONE, null)
        {
            Owner = App.MainWindow;
            _content = new AddLegacyDevicePushButtonContent();
            _content.Tag = this;
            // Starts visible, so a dialog closed before any status event arrives stops the pending
            // search.
            _content.gridSearching.Visibility = Visibility.Visible;
            Loaded += AddLegacyDevicePushButtonDialog_Loaded;
            _vm = new AddLegacyDevicePushButtonViewModel();
            _content.DataContext = _vm;
            base.DialogContents.Content = _content;

            Closed += AddLegacyDevicePushButtonDialog_Closed;
        }

        void AddLegacyDevicePushButtonDialog_Loaded(object sender, RoutedEventArgs e)
        {
            _content.buttonSearchingCancel.Click += buttonSearchingCancel_Click;
            _content.buttonStatusFailedCancel.Click += buttonStatusFailedCancel_Click;
            _content.buttonStatusSucceedFinish.Click += buttonStatusSucceedFinish_Click;
            // Subscribes before starting the connection so that a status change raised right away
            // is not missed.
            App.ServiceController.AddingLegacyDeviceConnectionStatusChangedEvent += ServiceController_AddingLegacyDeviceConnectionStatusChangedEvent;
            App.ServiceController.ConnectLegacyDeviceViaPushButton();
        }

        void buttonStatusSucceedFinish_Click(object sender, RoutedEventArgs e)
        {
            CleanUp();
            Close();
        }
         void AddLegacyDevicePushButtonDialog_Closed(object sender, EventArgs e)
         {
             // A search still pending when the dialog closes, e.g. by its close button, is stopped.
             if (_content.gridSearching.Visibility == Visibility.Visible)
             {
                 App.ServiceController.StopConnectLegacyDevice();
             }
             CleanUp();
         }
        void ServiceController_AddingLegacyDeviceConnectionStatusChangedEvent(bool isSucceed, params object[] parameters)
        {
            // Hiding the searching panel also tells the Closed handler that no search is left to
            // stop.
            _content.gridSearching.Visibility = Visibility.Hidden;
            if (isSucceed)
            {
                _content.gridConnectionStatusSucceed.Visibility = Visibility.Visible;
            }
            else
            {
                _content.gridConnectionStatusFailed.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Resets the visuals to searching and starts a new connection request.
        /// </summary>
        public void TryAgain()
        {
            _content.gridConnectionStatusFailed.Visibility = Visibility.Hidden;
            _content.gridSearching.Visibility = Visibility.Visible;
            // The status handler stays attached after a failure, because only the closing paths
            // call CleanUp, so the new result still updates the panels.
            App.ServiceController.ConnectLegacyDeviceViaPushButton();
        }

        public void GotoNearbyDevices()
        {
            App.SelectTabItem(App.TabName.Nearby);
            CleanUp();
            Close();
        }

        void buttonSearchingCancel_Click(object sender, RoutedEventArgs e)
        {
            App.ServiceController.StopConnectLegacyDevice();
            // Hidden before Close so that the Closed handler does not call StopConnectLegacyDevice
            // a second time.
            _content.gridSearching.Visibility = Visibility.Hidden;
            CleanUp();
            Close();
        }
        void buttonStatusFailedCancel_Click(object sender, RoutedEventArgs e)
        {
            CleanUp();
            Close();
        }

        /// <summary>
        /// Runs twice when a button closes the dialog, once directly and once from Closed; removing
        /// a handler that is no longer attached does nothing in C#, so the second call is harmless.
        /// </summary>
        void CleanUp()
        {
            _content.buttonSearchingCancel.Click -= buttonSearchingCancel_Click;
            _content.buttonStatusFailedCancel.Click -= buttonStatusFailedCancel_Click;
            _content.buttonStatusSucceedFinish.Click -= buttonStatusSucceedFinish_Click;
            App.ServiceController.AddingLegacyDeviceConnectionStatusChangedEvent -= ServiceController_AddingLegacyDeviceConnectionStatusChangedEvent;
        }
    }
}
