using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Intel.Wireless.ComputeContinuum.Dashboard.Interface;
using Intel.Wireless.ComputeContinuum.Dashboard.Properties;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// The device data over the device library: the devices the scans find, the local device,
    /// the links and the hotspot profile. Events are raised on the thread that created the store.
    /// The devices the user blocked and the names the user gave devices are kept in the user's settings.
    /// </summary>
    public class DataStore : IDataStore
    {
        private readonly MiniDashboardController controller;
        private readonly SynchronizationContext context;
        private readonly Dictionary<string, NodeViewModel> devices = new Dictionary<string, NodeViewModel>();
        private readonly List<MiniDashboardLib.Service> connections = new List<MiniDashboardLib.Service>();
        private readonly HashSet<string> blockedDevices;
        private readonly Dictionary<string, string> deviceNames = new Dictionary<string, string>();
        private Profile hotSpotProfile;
        private Profile backupHotSpotProfile;
        private Node localDeviceNode;

        /// <summary>
        /// Creates the store over the device library.
        /// </summary>
        public DataStore(MiniDashboardController controller, IPanLibrary panLibrary)
        {
            this.controller = controller;
            context = SynchronizationContext.Current;
            blockedDevices = new HashSet<string>(SplitLines(Settings.Default.BlockedDevices));
            foreach (string pair in SplitLines(Settings.Default.DeviceNames))
            {
                int i = pair.IndexOf('=');
                deviceNames[pair.Substring(0, i)] = pair.Substring(i + 1);
            }
            LocalDevice = new NodeViewModel(new CCDevice(controller.LocalDevice, true));
            controller.ScanCompleted += found => Raise(() => OnScanCompleted(found));
            controller.ServiceStatusChanged += (service, status) => Raise(() => OnServiceStatusChanged(service, status));
            panLibrary.RadioStatusChangedEvent += () =>
            {
                foreach (Enum_ServiceType type in Enum.GetValues(typeof(Enum_ServiceType)))
                {
                    LocalServiceEnabledStateChangedEvent?.Invoke(this, new LocalServiceEnabledStateChangedEventArgs(type, panLibrary.IsMyWiFiEnabled));
                }
            };
        }

        public event EventHandler<DeviceListChangedEventArgs> DeviceListChangedEvent;
        public event EventHandler<ConnectionStatusChangedEventArgs> ConnectionStatusChangedEvent;
        public event EventHandler<LocalServiceEnabledStateChangedEventArgs> LocalServiceEnabledStateChangedEvent;

        public IEnumerable<NodeViewModel> AllDevices
        {
            get { return devices.Values.ToList(); }
        }

        public NodeViewModel LocalDevice { get; set; }

        public Node LocalDeviceNode
        {
            get { return localDeviceNode ?? (localDeviceNode = new DeviceNode(LocalDevice)); }
        }

        public Profile GetHotSpotProfile()
        {
            if (hotSpotProfile == null)
            {
                HotspotProfile p = controller.GetHotspotProfile();
                hotSpotProfile = backupHotSpotProfile = new Profile(p.SSID, p.AuthMode, p.Algorithm, p.UserAlgorithm,
                    p.KeyId, p.Psk, p.PskPassphrase, p.SecondaryKey, p.Wep1);
            }
            return hotSpotProfile;
        }

        public void SetHotSpotProfile(Profile profile)
        {
            hotSpotProfile = backupHotSpotProfile = profile;
            controller.SetHotspotProfile(new HotspotProfile
            {
                SSID = profile.SSID, AuthMode = profile.AuthMode, Algorithm = profile.Algorithm,
                UserAlgorithm = profile.UserAlgorithm, KeyId = profile.KeyId, Psk = profile.Psk,
                PskPassphrase = profile.PskPassphrase, SecondaryKey = profile.SecondaryKey, Wep1 = profile.Wep1
            });
        }

        public bool DoesConnectionExist(bool includeBasicConnections, bool includeWiredConnections)
        {
            // Every link of the device library is a wireless link with a session.
            return connections.Count > 0;
        }

        public bool DisconnectAll(bool disconnectBasicConnections, bool disconnectWiredConnections)
        {
            foreach (MiniDashboardLib.Service service in connections.ToList())
            {
                controller.Disconnect(service);
            }
            return true;
        }

        public void ReinitDeviceList()
        {
            List<string> removed = devices.Keys.ToList();
            devices.Clear();
            DeviceListChangedEvent?.Invoke(this, new DeviceListChangedEventArgs(new List<string>(), new List<string>(), removed));
        }

        public NodeViewModel FindDevice(Device device)
        {
            NodeViewModel dvm;
            if (device == null)
            {
                return null;
            }
            if (device.DeviceUID == LocalDevice.Device.CCDeviceUID)
            {
                return LocalDevice;
            }
            return devices.TryGetValue(device.DeviceUID, out dvm) ? dvm : null;
        }

        /// <summary>
        /// Blocks a device: it leaves the device list now and later scans leave it out.
        /// </summary>
        /// <param name="ccDeviceUID">The unique id of the device.</param>
        public void BlockDevice(string ccDeviceUID)
        {
            NodeViewModel dvm;
            blockedDevices.Add(ccDeviceUID);
            Settings.Default.BlockedDevices = string.Join("\n", blockedDevices);
            Settings.Default.Save();
            if (devices.TryGetValue(ccDeviceUID, out dvm))
            {
                dvm.IsAvailable = false;
                devices.Remove(ccDeviceUID);
                DeviceListChangedEvent?.Invoke(this, new DeviceListChangedEventArgs(new List<string>(), new List<string>(), new List<string> { ccDeviceUID }));
            }
        }

        /// <summary>
        /// Gives a device the name shown on its tile, or gives it back its own name.
        /// </summary>
        /// <param name="ccDeviceUID">The unique id of the device.</param>
        /// <param name="name">The new name, or null for the device's own name.</param>
        public void RenameDevice(string ccDeviceUID, string name)
        {
            NodeViewModel dvm;
            if (name == null)
            {
                deviceNames.Remove(ccDeviceUID);
            }
            else
            {
                deviceNames[ccDeviceUID] = name;
            }
            Settings.Default.DeviceNames = string.Join("\n", deviceNames.Select(p => p.Key + "=" + p.Value));
            Settings.Default.Save();
            if (devices.TryGetValue(ccDeviceUID, out dvm))
            {
                dvm.CustomName = name;
                dvm.Refresh();
            }
        }

        /// <summary>
        /// Gets the name the user gave a device, or null when it has none.
        /// </summary>
        /// <param name="ccDeviceUID">The unique id of the device.</param>
        public string GetDeviceName(string ccDeviceUID)
        {
            string name;
            return deviceNames.TryGetValue(ccDeviceUID, out name) ? name : null;
        }

        /// <summary>
        /// Keeps the devices of a finished scan: new ones are added, known ones refreshed, and the
        /// ones no longer found are kept as not available. Blocked devices are left out.
        /// </summary>
        internal void OnScanCompleted(List<Device> found)
        {
            List<string> added = new List<string>(), changed = new List<string>();
            foreach (Device device in found.Where(d => !blockedDevices.Contains(d.DeviceUID)))
            {
                NodeViewModel dvm;
                if (devices.TryGetValue(device.DeviceUID, out dvm) && dvm.Device.MiniDashDevice == device)
                {
                    dvm.IsAvailable = true;
                    dvm.Refresh();
                    changed.Add(device.DeviceUID);
                }
                else
                {
                    devices[device.DeviceUID] = new NodeViewModel(new CCDevice(device, false)) { CustomName = GetDeviceName(device.DeviceUID) };
                    (dvm == null ? added : changed).Add(device.DeviceUID);
                }
            }
            List<string> removed = devices.Keys.Where(uid => devices[uid].IsAvailable && !found.Any(d => d.DeviceUID == uid)).ToList();
            foreach (string uid in removed)
            {
                devices[uid].IsAvailable = false;
            }
            DeviceListChangedEvent?.Invoke(this, new DeviceListChangedEventArgs(added, changed, removed));
        }

        private void OnServiceStatusChanged(MiniDashboardLib.Service service, Enum_ConnectionStatus status)
        {
            connections.Remove(service);
            if (status == Enum_ConnectionStatus.Connected)
            {
                connections.Add(service);
            }
            if (service.RemoteDevice != null)
            {
                service.RemoteDevice.ConnectionStatus = connections.Any(s => s.RemoteDevice == service.RemoteDevice)
                    ? Enum_ConnectionStatus.Connected : status;
                FindDevice(service.RemoteDevice)?.Refresh();
            }
            ConnectionStatusChangedEvent?.Invoke(this, new ConnectionStatusChangedEventArgs(service, status));
        }

        private static string[] SplitLines(string text)
        {
            return text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private void Raise(Action action)
        {
            if (context == null)
            {
                action();
            }
            else
            {
                context.Post(state => action(), null);
            }
        }
    }
}
