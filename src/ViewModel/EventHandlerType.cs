using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// Holds the service and the status it moved to; the earlier status is not carried.
    /// </summary>
    public class ConnectionStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for ConnectionStatusChangedEventArgs. It is the arguments for handling connection status
        /// changed events.
        /// </summary>
        /// <param name="service">Service that this event is about.</param>
        /// <param name="status">New connection status of this service.</param>
        public ConnectionStatusChangedEventArgs(MiniDashboardLib.Service service, Enum_ConnectionStatus status)
        {
            // Both values are fixed at construction and have private setters, so every handler
            // sees the same service and status for one raised event.
            ChangedService = service;
            NewStatus = status;
        }

        /// <summary>
        /// Say which service this change is about.
        /// </summary>
        public MiniDashboardLib.Service ChangedService { get; private set; }
        /// <summary>
        /// The new connection status of the service.
        /// </summary>
        public Enum_ConnectionStatus NewStatus { get; private set; }
    }

    /// <summary>
    /// Identifies the local service by type only, not by instance, so it applies to every service
    /// of that type.
    /// </summary>
    public class LocalServiceEnabledStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for LocalServiceEnabledStateChangedEventArgs. It is the arguments for handling local service
        /// changed events.
        /// </summary>
        /// <param name="serviceType">Service type that this event is about.</param>
        /// <param name="enabled">New enabled/disabled state for the local service.</param>
        public LocalServiceEnabledStateChangedEventArgs(Enum_ServiceType serviceType, bool enabled)
        {
            ServiceType = serviceType;
            Enabled = enabled;
        }

        /// <summary>
        /// Say which service this change is about.
        /// </summary>
        public Enum_ServiceType ServiceType { get; private set; }
        /// <summary>
        /// The new enabled/disabled state for services.
        /// </summary>
        public bool Enabled { get; private set; }
    }

    /// <summary>
    /// Carries three separate GUID lists so one event can report adds, changes and removals
    /// together; a device could appear in more than one list, since nothing here checks for
    /// overlap.
    /// </summary>
    public class DeviceListChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for DeviceListChangedEventArgs. It is the arguments for handling device list
        /// changed events.
        /// </summary>
        /// <param name="addedDeviceGUIDs">New added devices' GUID.</param>
        /// <param name="changedDeviceGUIDs">Changed devices' GUID.</param>
        /// <param name="removedDeviceGUIDs">Removed devices' GUID.</param>
        public DeviceListChangedEventArgs(List<String> addedDeviceGUIDs, List<String> changedDeviceGUIDs, List<String> removedDeviceGUIDs)
        {
            // The lists are stored as given, not copied, so a caller that later changes one
            // changes what handlers see; null is not rejected either, so handlers should check
            // before iterating.
            AddedDeviceGUIDs = addedDeviceGUIDs;
            ChangedDeviceGUIDs = changedDeviceGUIDs;
            RemovedDeviceGUIDs = removedDeviceGUIDs;
        }

        /// <summary>
        /// Added devices' GUID.
        /// </summary>
        public List<String> AddedDeviceGUIDs { get; private set; }
        /// <summary>
        /// Changed devices' GUID.
        /// </summary>
        public List<String> ChangedDeviceGUIDs { get; private set; }
        /// <summary>
        /// Removed devices' GUID.
        /// </summary>
        public List<String> RemovedDeviceGUIDs { get; private set; }
    }
}
