/*
 * Exposes the device library's radio, hotspot, connection-sharing and scan state through
 * IPanLibrary, and keeps the dashboard's own flags in the user's application settings. The radio,
 * hotspot and sharing setters write to the controller first and then raise their change event, so
 * listeners hear of changes made through this wrapper. Settings-backed setters save at once. Scan
 * progress reaches listeners as a started event from StartScan and a completed event passed on
 * from the library.
 */
using System;
using System.Reflection;
using Intel.Wireless.ComputeContinuum.Dashboard.Interface;
using Intel.Wireless.ComputeContinuum.Dashboard.Properties;
using Microsoft.Win32;
using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// The wrapper of the device library: the radio, the hotspot and the scan, plus the
    /// dashboard's own settings, which are kept in the user's settings.
    /// </summary>
    public class PanLibraryWrapper : IPanLibrary
    {
        private readonly MiniDashboardController controller;

        /// <summary>
        /// Creates the wrapper over the device library.
        /// </summary>
        public PanLibraryWrapper(MiniDashboardController controller)
        {
            this.controller = controller;
            // The found argument is dropped, so listeners learn only that the scan ended, not what
            // it found.
            controller.ScanCompleted += found => ScanStatusChangedEvent?.Invoke(ScanStatus.ScanCompleted);
        }

        #region Events

        public event Action<ScanStatus> ScanStatusChangedEvent;
        public event Action AdapterStatusChangedEvent;
        public event Action RadioStatusChangedEvent;
        public event Action HotSpotStatusChangedEvent;
        public event Action ICSStatusChangedEvent;
        public event Action DoNotDisturbChangedEvent;
        public event Action LiteModeChangedEvent;

        #endregion

        public bool FavoriteDevicesUponConnection
        {
            get { return Settings.Default.FavoriteDevicesUponConnection; }
            // Save runs on every set, so the flag is on disk without a separate save at exit.
            set { Settings.Default.FavoriteDevicesUponConnection = value; Settings.Default.Save(); }
        }

        /// <summary>
        /// Kept in the settings and in the user's Run key, which starts the program when the user signs in.
        /// </summary>
        public bool RunThisApplicationAtStartup
        {
            get { return Settings.Default.RunThisApplicationAtStartup; }
            set
            {
                Settings.Default.RunThisApplicationAtStartup = value;
                Settings.Default.Save();
                // CreateSubKey opens the key when it exists and creates it otherwise, so the write
                // works on a profile that lacks a Run key.
                using (RegistryKey run = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                {
                    if (value)
                    {
                        // The path is quoted so that a path with spaces is read as one command.
                        run.SetValue("CCDash", "\"" + Assembly.GetEntryAssembly().Location + "\"");
                    }
                    else
                    {
                        // With false, a missing value is not an error, so turning the option off
                        // when it was never on does not throw.
                        run.DeleteValue("CCDash", false);
                    }
                }
            }
        }

        public bool IsDashboardLaunched
        {
            get { return Settings.Default.IsDashboardLaunched; }
            set { Settings.Default.IsDashboardLaunched = value; Settings.Default.Save(); }
        }

        public bool IsMyWiFiEnabled
        {
            get { return controller.IsMyWiFiEnabled; }
            // The event fires after the controller is set, so a handler that reads IsMyWiFiEnabled
            // sees the new value; it fires even when the value did not change.
            set { controller.IsMyWiFiEnabled = value; RadioStatusChangedEvent?.Invoke(); }
        }

        public bool IsHotSpotEnabled
        {
            get { return controller.IsHotSpotEnabled; }
            set { controller.IsHotSpotEnabled = value; HotSpotStatusChangedEvent?.Invoke(); }
        }

        public bool IsICSAvailableOnThisMachine
        {
            get { return controller.IsICSAvailable; }
        }

        public bool IsICSEnabled
        {
            get { return controller.IsICSEnabled; }
            set { controller.IsICSEnabled = value; ICSStatusChangedEvent?.Invoke(); }
        }

        public bool IsDoNotDisturbEnabled
        {
            get { return Settings.Default.IsDoNotDisturbEnabled; }
            // Do-not-disturb lives only in the settings; it is saved before the event so handlers
            // read the stored value.
            set { Settings.Default.IsDoNotDisturbEnabled = value; Settings.Default.Save(); DoNotDisturbChangedEvent?.Invoke(); }
        }

        public bool IsAdapterAvailable
        {
            get { return controller.IsAdapterPresent; }
        }

        public bool IsHardwareRadioEnabled
        {
            get { return controller.IsRadioOn; }
        }

        public string AdvertisedName
        {
            get { return controller.AdvertisedName; }
            // The same name goes both to the controller and to the local device's Name; no change
            // event is raised.
            set { controller.AdvertisedName = value; controller.LocalDevice.Name = value; }
        }

        public bool IsWiMAXConnected
        {
            get { return controller.IsWiMAXConnected; }
        }

        public bool IsConnecting
        {
            get { return controller.IsConnecting; }
        }

        public bool IsLite
        {
            get { return controller.IsLite; }
        }

        public int GetConnectedP2PDevicesCount
        {
            get { return controller.ConnectedDeviceCount; }
        }

        public void StartScan()
        {
            // ScanStarted is raised before the controller starts, so listeners see it before
            // ScanCompleted even if the library finishes within the call.
            ScanStatusChangedEvent?.Invoke(ScanStatus.ScanStarted);
            controller.StartScan();
        }

        public bool IsWin8orLater
        {
            // Windows 8 reports NT version 6.2; Windows 7 reports 6.1 and gives false, while 6.2
            // and above give true.
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 2); }
        }

        public bool FilterForWin8
        {
            // The filter follows the OS check alone.
            get { return IsWin8orLater; }
        }
    }
}
