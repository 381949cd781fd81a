/*
 * Connects the device library's connection events to the dashboard's windows. It starts and stops
 * connections on request, asks the user about incoming service requests and pairing PINs, and
 * opens a chat or file-transfer window for each service that connects. Library events are queued
 * to the dispatcher of the thread that built the controller, and the handlers run there. A
 * connection this side starts stays in connecting until its first status change. Connected then
 * opens a window as inviter or, for a chat invite, adds the device to that chat. windowServices
 * maps each open window to its service, so closing either one disconnects or notifies the other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.Interface;
using Intel.Wireless.ComputeContinuum.Dashboard.View;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service
{
    /// <summary>
    /// Opens and closes the services (chat, file transfer) with other devices through the device
    /// library, answers the requests of other devices, and keeps one window per active service.
    /// The library's events arrive off the UI thread and are handled on it.
    /// </summary>
    public class ServiceController : IServiceController
    {
        private readonly MiniDashboardController controller;
        private readonly Dispatcher dispatcher;
        /// <summary>
        /// Each open service window with its service; an entry is removed when its window closes.
        /// </summary>
        private readonly Dictionary<Window, MiniDashboardLib.Service> windowServices = new Dictionary<Window, MiniDashboardLib.Service>();
        /// <summary>
        /// Services opened to add a device to an existing chat, with that chat; entries stay after
        /// Connected, so a later disconnect can notify the chat.
        /// </summary>
        private readonly Dictionary<MiniDashboardLib.Service, ChatViewModel> invitedTo = new Dictionary<MiniDashboardLib.Service, ChatViewModel>();
        /// <summary>
        /// Services this side asked for whose status has not changed yet; being in this list at the
        /// first status change marks this side as the inviter.
        /// </summary>
        private readonly List<MiniDashboardLib.Service> connecting = new List<MiniDashboardLib.Service>();

        /// <summary>
        /// Creates the controller over the device library.
        /// </summary>
        public ServiceController(MiniDashboardController controller)
        {
            this.controller = controller;
            // CurrentDispatcher belongs to the constructing thread, so the controller must be
            // built on the UI thread for its handlers to reach the windows.
            dispatcher = Dispatcher.CurrentDispatcher;
            ActiveServiceWindows = new ObservableCollection<Window>();
            // BeginInvoke queues the call without waiting, so the library's thread is not blocked
            // while a dialog is open.
            controller.ServiceStatusChanged += (service, status) => dispatcher.BeginInvoke(new Action(() => OnServiceStatusChanged(service, status)));
            controller.ServiceRequested += service => dispatcher.BeginInvoke(new Action(() => OnServiceRequested(service)));
            controller.PairingPinRequested += (device, pin) => dispatcher.BeginInvoke(new Action(() => OnPairingPinRequested(device, pin)));
            controller.LegacyDeviceConnectCompleted += succeeded => dispatcher.BeginInvoke(new Action(() =>
            {
                if (AddingLegacyDeviceConnectionStatusChangedEvent != null)
                {
                    // The handler gets the success flag and an empty argument array.
                    AddingLegacyDeviceConnectionStatusChangedEvent(succeeded, new object[0]);
                }
            }));
        }

        public ObservableCollection<Window> ActiveServiceWindows { get; private set; }

        public event AddingLegacyDeviceConnectionStatusChangedDelegate AddingLegacyDeviceConnectionStatusChangedEvent;

        public void Connect(NodeViewModel dvm, Enum_ServiceType serviceType)
        {
            // The returned service is kept, so its first status change decides whether a window
            // opens.
            connecting.Add(controller.Connect(dvm.Device.MiniDashDevice, serviceType));
        }

        public void Disconnect(NodeViewModel dvm, Enum_ServiceType serviceType)
        {
            // Both open and still-connecting services of that type to that device are
            // disconnected; the list is copied before the loop.
            foreach (MiniDashboardLib.Service service in windowServices.Values.Concat(connecting).ToList())
            {
                if (service.ServiceType == serviceType && FindDVMForService(service) == dvm)
                {
                    controller.Disconnect(service);
                }
            }
        }

        public bool ValidateLegacyDevicePIN(string pin)
        {
            return Utilities.IsValidWpsPin(pin);
        }

        public void ConnectLegacyDeviceViaPIN(string pin)
        {
            controller.ConnectLegacyDeviceViaPin(pin);
        }

        public void ConnectLegacyDeviceViaPushButton()
        {
            controller.ConnectLegacyDeviceViaPushButton();
        }

        public void StopConnectLegacyDevice()
        {
            controller.StopConnectLegacyDevice();
        }

        public void AddInvitedDevice(NodeViewModel dvm, ChatViewModel inviter)
        {
            MiniDashboardLib.Service service = controller.Connect(dvm.Device.MiniDashDevice, Enum_ServiceType.Chat);
            connecting.Add(service);
            // Recording the chat makes Connected add the device to it in place of opening a new
            // window.
            invitedTo[service] = inviter;
        }

        public void ServiceWindowClosed(Window closeWindow)
        {
            MiniDashboardLib.Service service;
            // The window leaves the collection even if it has no mapped service.
            ActiveServiceWindows.Remove(closeWindow);
            if (windowServices.TryGetValue(closeWindow, out service))
            {
                // The mapping is dropped first, so a later Disconnected status finds no window to
                // notify.
                windowServices.Remove(closeWindow);
                controller.Disconnect(service);
            }
            // Closing a chat also disconnects every device invited into it, found by matching the
            // window's DataContext to the recorded chat.
            foreach (MiniDashboardLib.Service invited in invitedTo.Where(p => p.Value == closeWindow.DataContext).Select(p => p.Key).ToList())
            {
                controller.Disconnect(invited);
            }
        }

        public void AddToExistingChatSession(AddToExistingChatSessionType addToExistingChatSession)
        {
            AddInvitedDevice(addToExistingChatSession.InviteeDVM, addToExistingChatSession.InvitorChatViewModel);
        }

        public bool CloseActiveServiceWindow(NodeViewModel nvm, Enum_ServiceType serviceType)
        {
            // Only the first window that matches the type and device is closed.
            Window window = windowServices.Where(p => p.Value.ServiceType == serviceType && FindDVMForService(p.Value) == nvm)
                                          .Select(p => p.Key).FirstOrDefault();
            if (window != null)
            {
                Utilities.CloseServiceDialog(serviceType, window);
            }
            return window != null;
        }

        public void OpenNewServiceWindow(MiniDashboardLib.Service changedService, bool isInvitor)
        {
            NodeViewModel dvm = FindOrCreateDVM(changedService.RemoteDevice);
            Window window;
            if (changedService.ServiceType == Enum_ServiceType.Chat)
            {
                window = new ChatWindow(new ChatViewModel(changedService, dvm, isInvitor));
            }
            else
            {
                // A file-transfer window gets a new FileTransferService over the service, which
                // hooks the service's byte and close events.
                window = new FileTransferWindow(new FileTransferService(changedService), dvm, isInvitor);
            }
            windowServices[window] = changedService;
            ActiveServiceWindows.Add(window);
            window.Show();
        }

        public NodeViewModel FindDVMForService(MiniDashboardLib.Service service)
        {
            // Returns null when the data store does not know the device; FindOrCreateDVM covers
            // that case.
            return App.DataStore.FindDevice(service.RemoteDevice);
        }

        /// <summary>
        /// Gets the view model of a device, or a new one for a device no scan has found.
        /// </summary>
        private static NodeViewModel FindOrCreateDVM(Device device)
        {
            return App.DataStore.FindDevice(device) ?? new NodeViewModel(new Model.CCDevice(device, false));
        }

        private void OnServiceStatusChanged(MiniDashboardLib.Service service, Enum_ConnectionStatus status)
        {
            // Remove is true only the first time, so only the first status after Connect counts as
            // this side's request.
            bool isInvitor = connecting.Remove(service);
            ChatViewModel inviter;
            bool invited = invitedTo.TryGetValue(service, out inviter);
            // Invite entries are dropped on any status other than Connected, but inviter was read
            // first, so the Disconnected branch can still tell the chat.
            if (status != Enum_ConnectionStatus.Connected)
            {
                invitedTo.Remove(service);
            }
            if (status == Enum_ConnectionStatus.Connected)
            {
                // With the option on, a newly connected device becomes a favorite unless it
                // already is one, because ToggleFavorite on a favorite would remove it.
                if (App.PanLibrary.FavoriteDevicesUponConnection && !App.Favorites.IsFavorite(service.RemoteDevice.DeviceUID))
                {
                    App.Favorites.ToggleFavorite(new DeviceNode(FindOrCreateDVM(service.RemoteDevice)));
                }
                // An invited device joins its chat and a plain outgoing service opens a window; an
                // accepted incoming request already opened its window in OnServiceRequested.
                if (invited)
                {
                    inviter.AddParticipant(service, FindDVMForService(service));
                }
                else if (isInvitor)
                {
                    OpenNewServiceWindow(service, true);
                }
            }
            else if (status == Enum_ConnectionStatus.Failed && isInvitor)
            {
                // A failure is reported only for a connection this side asked for.
                MessageBoxView.Show(MessageBoxContentType.CannotConnectNoCommonChannel);
            }
            else if (status == Enum_ConnectionStatus.Disconnected)
            {
                if (invited)
                {
                    inviter.ServiceDisconnected(FindOrCreateDVM(service.RemoteDevice));
                }
                foreach (KeyValuePair<Window, MiniDashboardLib.Service> pair in windowServices.Where(p => p.Value == service).ToList())
                {
                    // Windows stay open on disconnect; only a window whose DataContext is an
                    // IServiceViewModel is told that its remote device has gone.
                    IServiceViewModel vm = pair.Key.DataContext as IServiceViewModel;
                    if (vm != null)
                    {
                        vm.ServiceDisconnected(vm.RemoteDVM);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the user whether to accept a service another device asked for; accepting opens its window.
        /// </summary>
        private void OnServiceRequested(MiniDashboardLib.Service service)
        {
            NodeViewModel dvm = FindOrCreateDVM(service.RemoteDevice);
            bool chat = service.ServiceType == Enum_ServiceType.Chat;
            DialogButtonType accept = chat ? DialogButtonType.StartChat : DialogButtonType.ReceiveFiles;
            InvitationDialogViewModel vm = new InvitationDialogViewModel
            {
                TheNode = new DeviceNode(dvm),
                TheInvitationType = chat ? InvitationType.Chat : InvitationType.FileTransfer,
                InviteMessage = string.Format(chat ? "{0} would like to chat with you." : "{0} would like to send you files.", dvm.DisplayName)
            };
            // Flashes the home view to draw the user to the invitation.
            App.HomeViewModel.StartFlash();
            BaseDialog dialog = new BaseDialog("Invitation", accept, DialogButtonType.Decline, DialogButtonType.NONE,
                                               new InvitationDialogContent { DataContext = vm });
            // ShowDialog does not return until the user answers, so the library gets its answer
            // only then.
            dialog.ShowDialog();
            // Any result other than the accept button, such as closing the dialog, declines.
            bool accepted = dialog.DialogResult == accept;
            controller.AnswerServiceRequest(service, accepted);
            if (accepted)
            {
                // The window for an accepted request opens with this side as the invited one.
                OpenNewServiceWindow(service, false);
            }
        }

        /// <summary>
        /// Shows this PC's PIN, or asks for the other device's PIN, when pairing needs one.
        /// </summary>
        private void OnPairingPinRequested(Device device, string pin)
        {
            NodeViewModel dvm = FindOrCreateDVM(device);
            // A non-null pin belongs to this PC and is only shown, with nothing sent back; null
            // means the user must type the other device's PIN.
            if (pin != null)
            {
                PINDisplayDialogViewModel vm = new PINDisplayDialogViewModel { TheNode = new DeviceNode(dvm), PIN = pin };
                new BaseDialog("Pairing PIN", DialogButtonType.Ok, DialogButtonType.NONE, DialogButtonType.NONE,
                               new PINDisplayDialogContent { DataContext = vm }).ShowDialog();
            }
            else
            {
                ConnectDialogueView view = new ConnectDialogueView { Owner = App.MainWindow, DataContext = dvm };
                // Cancelling or closing the dialog submits null to the library.
                controller.SubmitPairingPin(device, view.ShowDialog() == true ? view.PinBox.Text : null);
            }
        }
    }
}
