using System.Collections.ObjectModel;
using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Interface
{
    /// <summary>
    /// The interface to ServiceController. 
    /// It is implemented by the singleton ServiceController class.
    /// Other modules can obtain the service controller instance via <code>SystemManager.ServiceController</code>.
    /// </summary>
    public interface IServiceController
    {
        /// <summary>
        /// Gets the active service windows.
        /// </summary>
        /// <value>The active service windows.</value>
        ObservableCollection<Window> ActiveServiceWindows { get; }

        /// <summary>
        /// Starts or enables the specified service type on the remote device
        /// </summary>
        /// <param name="dvm">remote device</param>
        /// <param name="serviceType">the service type to start</param>
        void Connect(NodeViewModel dvm, Enum_ServiceType serviceType);

        /// <summary>
        /// Stops or disables the specified service type on the remote device
        /// </summary>
        /// <param name="dvm">remote device</param>
        /// <param name="serviceType">the service type to stop</param>
        void Disconnect(NodeViewModel dvm, Enum_ServiceType serviceType);

        /// <summary>
        /// Event for when the status of connect to legacy device changes
        /// </summary>
        event AddingLegacyDeviceConnectionStatusChangedDelegate AddingLegacyDeviceConnectionStatusChangedEvent;

        /// <summary>
        /// Check whether an inputted PIN is valid
        /// </summary>
        /// <param name="pin">PIN to connect to a legacy device</param>
        /// <returns>true if PIN valid, false otherwise</returns>
        bool ValidateLegacyDevicePIN(string pin);

        /// <summary>
        /// Try to establish session with a legacy device via a PIN
        /// </summary>
        /// <param name="pin">PIN to connect to a legacy device</param>
        void ConnectLegacyDeviceViaPIN(string pin);

        /// <summary>
        /// Connect to a legacy device via push-button method
        /// </summary>
        void ConnectLegacyDeviceViaPushButton();

        /// <summary>
        /// Stop connecting to a legacy device
        /// </summary>
        void StopConnectLegacyDevice();

        /// <summary>
        /// Add an device with which to chat or start a file transfer, adding it to an existing windows.
        /// </summary>
        /// <param name="dvm">The DVM.</param>
        /// <param name="inviter">The inviter.</param>
        void AddInvitedDevice(NodeViewModel dvm, ChatViewModel inviter);

        /// <summary>
        /// Called when an active service window is closed, meaning either the session was deleted or the user just closed the window. Essentially, it says that the service is no longer active.
        /// </summary>
        /// <param name="closeWindow">The close window.</param>
        void ServiceWindowClosed(Window closeWindow);

        /// <summary>
        /// Adds to existing chat session.
        /// </summary>
        /// <param name="addToExistingChatSession">true if converting to multiPerson</param>
        void AddToExistingChatSession(AddToExistingChatSessionType addToExistingChatSession);



        /// <returns>
        /// Whether a matching service has been found and it's backing window closed.
        /// </returns>
        bool CloseActiveServiceWindow(NodeViewModel nvm, Enum_ServiceType serviceType);

        /// <summary>
        /// Opens a new service window.
        /// </summary>
        /// <param name="changedService">The changed service.</param>
        /// <param name="isInvitor">if set to <c>true</c> [is invitor].</param>
        void OpenNewServiceWindow(MiniDashboardLib.Service changedService, bool isInvitor);

        /// <summary>
        /// Finds the DVM and service asssociated with a given service.
        /// </summary>
        /// <param name="service"></param>
        /// <returns>Null if can't be found.</returns>
        NodeViewModel FindDVMForService(MiniDashboardLib.Service service);
    }
}
