using System;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Interface
{
    /// <summary>
    /// The interface to wrapper of MiniDashboard library. It is implemented by the singleton PanLibraryWrapper class.
    /// Other modules can obtain the library via <code>SystemManager.PanLibrary</code>.
    /// </summary>
    public interface IPanLibrary
    {
        #region Events

        /// <summary>
        /// Occurred when scanning library for a new list of devices
        /// </summary>
        event Action<ScanStatus> ScanStatusChangedEvent;

        /// <summary>
        /// Occurred when network interface of wireless adapter
        /// </summary>
        /// <value>The adapter status changed event.</value>
        event Action AdapterStatusChangedEvent;

        /// <summary>
        /// Occurred when the radio status changes
        /// </summary>
        event Action RadioStatusChangedEvent;

        /// <summary>
        /// Occurred when the HotSpot status changes
        /// </summary>
        event Action HotSpotStatusChangedEvent;

        /// <summary>
        /// Occurred when the ICS status changes
        /// </summary>
        event Action ICSStatusChangedEvent;

        /// <summary>
        /// Occurred when the do-not-disturb setting changes
        /// </summary>
        event Action DoNotDisturbChangedEvent;

        /// <summary>
        /// Occurred when the lite mode changes
        /// </summary>
        event Action LiteModeChangedEvent;

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether connect to known devices automatically.
        /// </summary>
        /// <value><c>true</c> if connect to known devices automatically; otherwise, <c>false</c>.</value>
        bool FavoriteDevicesUponConnection { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [autorun].
        /// </summary>
        /// <value><c>true</c> if [autorun]; otherwise, <c>false</c>.</value>
        bool RunThisApplicationAtStartup { get; set; }


        /// <summary>
        /// The first time the main window opens, this field should be set to True.
        /// </summary>
        bool IsDashboardLaunched { get; set; } 

        /// <summary>
        /// Gets or sets a value indicating whether [el enabled].
        /// </summary>
        /// <value><c>true</c> if [el enabled]; otherwise, <c>false</c>.</value>
        bool IsMyWiFiEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hot spot enabled].
        /// </summary>
        /// <value><c>true</c> if [hot spot enabled]; otherwise, <c>false</c>.</value>
        bool IsHotSpotEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether [ICS available on this machine].
        /// </summary>
        /// <value><c>true</c> if [ICS available on this machine]; otherwise, <c>false</c>.</value>
        bool IsICSAvailableOnThisMachine { get; }
        
        /// <summary>
        /// Gets or sets a value indicating whether ICS is enabled.
        /// </summary>
        /// <value><c>true</c> if [ICS enabled]; otherwise, <c>false</c>.</value>
        bool IsICSEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether do-not-disturb is enabled. DoNotDisturbChangedEvent is the matching
        /// notification when this setting changes.
        /// </summary>
        bool IsDoNotDisturbEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether [adapter available].
        /// </summary>
        /// <value><c>true</c> if [adapter available]; otherwise, <c>false</c>.</value>
        bool IsAdapterAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether [hardware radio enabled].
        /// </summary>
        /// <value><c>true</c> if [hardware radio enabled]; otherwise, <c>false</c>.</value>
        bool IsHardwareRadioEnabled { get; }

        /// <summary>
        /// Gets or sets the adveritized name.
        /// </summary>
        /// <value>The adveritized name.</value>
        string AdvertisedName { get; set; }

        /// <summary>
        /// Gets a value indicating whether WiMAX capability is connected.
        /// </summary>
        /// <value><c>true</c> if [wimax connected]; otherwise, <c>false</c>.</value>
        bool IsWiMAXConnected { get; }

        /// <summary>
        /// Gets a value indicating whether conneting to roaming device.
        /// </summary>
        /// <value><c>true</c> if connecting; otherwise, <c>false</c>.</value>
        bool IsConnecting { get; }

        /// <summary>
        /// Gets a value indicating whether is lite mode.
        /// </summary>
        bool IsLite { get; }
        
        /// <summary>
        /// Gets the number of connected P2p devices.
        /// </summary>
        /// <value>The number.</value>
        int GetConnectedP2PDevicesCount { get; }

        /// <summary>
        /// Start scan for Wi-Fi P2PNodes nearby.
        /// </summary>
        void StartScan();
        
        /// <summary>
        /// Gets a value indicating whether this OS is Win8 or above.
        /// </summary>
        /// <value>
        /// <c>true</c> if this OS is Win8 or above; otherwise, <c>false</c>.
        /// </value>
        bool IsWin8orLater { get; }
        
        /// <summary>
        /// Gets a value indicating whether Device filter applies by default to this PC.
        /// </summary>
        /// <value>
        /// <c>true</c> if device filter apply; otherwise, <c>false</c>.
        /// </value>
        bool FilterForWin8 { get;}
    }
}
