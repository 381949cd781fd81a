using System;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using MiniDashboardLib;
using System.Collections.Generic;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Interface
{
    /// <summary>
    /// The interface to Data Store. It is implemented by the singleton DataStore class.
    /// Other modules can obtain the data store via <code>SystemManager.People</code>.
    /// </summary>
    public interface IDataStore
    {
        /// <summary>
        /// Occurred when device list in store has changed.
        /// <para>nearby collection is modeled by a one-to-many entity. So when nearby list changes,
        /// also for each device, its provider profile list changes</para>
        /// </summary>
        event EventHandler<DeviceListChangedEventArgs> DeviceListChangedEvent;

        /// <summary>
        /// Occurred when connection status has changed. 
        /// Check event arg <code>ConnectionStatus</code> property for the new connection status
        /// </summary>
        event EventHandler<ConnectionStatusChangedEventArgs> ConnectionStatusChangedEvent;

        /// <summary>
        /// Occured when local service has changed to a new activation status
        /// </summary>
        event EventHandler<LocalServiceEnabledStateChangedEventArgs> LocalServiceEnabledStateChangedEvent;

        /// <summary>
        /// Get all devices, including nearby and saved devices in registry.
        /// Use this property to for enumeration, as changing collection members will trigger DeviceListChangedEvent event.
        /// </summary>
        IEnumerable<NodeViewModel> AllDevices { get; }

        /// <summary>
        /// Get the local device. 
        /// Use <code>RefetchLocalDevice()</code> after sending a new request to set it a newer address.
        /// </summary>
        NodeViewModel LocalDevice { get; set; }

        /// <summary>
        /// Gets the local node.  The Visual Model for this node is available in "LocalDevice" property,
        /// this is the Library Model for it.
        /// </summary>
        Node LocalDeviceNode { get; }

        /// <summary>
        /// Gets the auto-generated or user-specified Hotspot <code>Profile</code> object
        /// </summary>
        /// <returns>Return the Hotspot <code>Profile</code> object</returns>
        Profile GetHotSpotProfile();

        /// <summary>
        /// Returns whether connection exists 
        /// </summary>
        /// <param name="includeBasicConnections">whether to include basic (i.e., not with-session) connections</param>
        /// <param name="includeWiredConnections">whether to include wired (i.e., not wireless) connections</param>
        bool DoesConnectionExist(bool includeBasicConnections, bool includeWiredConnections);

        /// <summary>
        /// Destroys all connections (terminate links and end services)
        /// </summary>
        /// <param name="disconnectBasicConnections">whether to disconnect basic (i.e., not with-session) connections</param>
        /// <param name="disconnectWiredConnections">whether to disconnect wired (i.e., not wireless) connections</param>
        bool DisconnectAll(bool disconnectBasicConnections, bool disconnectWiredConnections);

        /// <summary>
        /// Remove all saved/cached devices in local store
        /// </summary>
        void ReinitDeviceList();

        /// <summary>
        /// Update the current Hotspot Profile object and the backup Hotspot profile object. 
        /// The two has the same data, 
        /// but backup Hotspot profile can be used to restore from the user's cancellation 
        /// of updating operation when he is setting up the Hotspot profile in UI.
        /// <para>Doing so will also update Hotspot advertising profile, when Hotspot is running</para>
        /// </summary>
        /// <param name="profile"><code>Profile</code> object</param>
        void SetHotSpotProfile(Profile profile);

        /// <summary>
        /// Find a device by a library device object. 
        /// This is usually used to identify the view model object for the returned node
        /// </summary>
        NodeViewModel FindDevice(Device device);
    }
}
