// Stand-in for MiniDashboardLib, the Wi-Fi peer-to-peer device library that drives the radio.
// A device is not rebuilt here: the adapter is present and on, the advertised name is the machine
// name, a scan finds no other device and the local device is this PC. Connect requests and
// legacy-device connects find no device and report failure through the library's events. A
// Service is one link to one device; two services can be paired in-process so that both ends of a
// link talk on one machine. Only the members that CCDash calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace MiniDashboardLib
{
    public enum Enum_LogEntrySeverity { LogInfo, LogWarning, LogError }

    public enum Enum_ServiceType { Chat, FileTransfer }

    public enum Enum_ConnectionStatus { Disconnected, Connecting, Connected, Failed }

    public enum Enum_IntelAuthMode
    {
        IntelAuthMode_Open, IntelAuthMode_Shared, IntelAuthMode_Wpa, IntelAuthMode_Wpa_Psk,
        IntelAuthMode_Rsn, IntelAuthMode_Rsn_Psk, IntelAuthMode_Ccx, IntelAuthMode_UnknownAuth
    }

    public enum Enum_IntelAlgorithm
    {
        IntelAlgorithm_NoWep, IntelAlgorithm_Wep40bit, IntelAlgorithm_Wep104bit, IntelAlgorithm_Tkip,
        IntelAlgorithm_Ccmp, IntelAlgorithm_Ckip40bit, IntelAlgorithm_Ckip104bit, IntelAlgorithm_UnknownAlg
    }

    public enum Enum_IntelUserAlgorithm { IntelUserAlgorithm_Passphrase, IntelUserAlgorithm_HexKey }

    /// <summary>A device seen by the library.</summary>
    public class Device
    {
        public string DeviceUID { get; set; }
        public string Name { get; set; }
        public string IPAddress { get; set; }
        public int Category { get; set; }
        public int Subcategory { get; set; }
        public Enum_ConnectionStatus ConnectionStatus { get; set; }
    }

    /// <summary>The hotspot (soft AP) profile the library advertises.</summary>
    public class HotspotProfile
    {
        public string SSID { get; set; }
        public Enum_IntelAuthMode AuthMode { get; set; }
        public Enum_IntelAlgorithm Algorithm { get; set; }
        public Enum_IntelUserAlgorithm UserAlgorithm { get; set; }
        public ushort KeyId { get; set; }
        public string Psk { get; set; }
        public string PskPassphrase { get; set; }
        public string SecondaryKey { get; set; }
        public string Wep1 { get; set; }

        public HotspotProfile Copy()
        {
            return (HotspotProfile)MemberwiseClone();
        }
    }

    /// <summary>One link to one device for one service type.</summary>
    public class Service
    {
        private Service peer;
        private Task delivery = Task.FromResult(0);

        public Service(Device remoteDevice, Enum_ServiceType serviceType)
        {
            RemoteDevice = remoteDevice;
            ServiceType = serviceType;
        }

        public Device RemoteDevice { get; private set; }
        public Enum_ServiceType ServiceType { get; private set; }
        public Enum_ConnectionStatus Status { get; set; }

        /// <summary>Raised, in order and off the caller's thread, with the bytes the other end sent.</summary>
        public event Action<Service, byte[]> BytesReceived;

        /// <summary>Raised when the link ends, from either side.</summary>
        public event Action<Service> Closed;

        /// <summary>Joins two services as the two ends of one link.</summary>
        public static void Pair(Service a, Service b)
        {
            a.peer = b;
            b.peer = a;
            a.Status = b.Status = Enum_ConnectionStatus.Connected;
        }

        public void SendBytes(byte[] bytes)
        {
            Service to = peer;
            if (to == null || Status != Enum_ConnectionStatus.Connected)
            {
                throw new IOException("The service is not connected.");
            }
            byte[] copy = (byte[])bytes.Clone();
            lock (this)
            {
                delivery = delivery.ContinueWith(t => to.BytesReceived?.Invoke(to, copy));
            }
        }

        public void Close()
        {
            Service other = peer;
            peer = null;
            if (Status == Enum_ConnectionStatus.Disconnected)
            {
                return;
            }
            Status = Enum_ConnectionStatus.Disconnected;
            Closed?.Invoke(this);
            other?.Close();
        }
    }

    /// <summary>The library's entry point: the radio, the scan, the links and the hotspot.</summary>
    public class MiniDashboardController
    {
        private readonly object logLock = new object();
        private HotspotProfile hotspot;

        public MiniDashboardController()
        {
            LogFilePath = Path.Combine(Path.GetTempPath(), "MiniDashboardLib.log");
            AdvertisedName = Environment.MachineName;
            LocalDevice = new Device
            {
                DeviceUID = Environment.MachineName.ToUpperInvariant(),
                Name = AdvertisedName,
                IPAddress = "127.0.0.1",
                Category = 1,
                Subcategory = 1,
                ConnectionStatus = Enum_ConnectionStatus.Connected
            };
            string suffix = LocalDevice.DeviceUID.Length >= 2 ? LocalDevice.DeviceUID.Substring(0, 2) : "PC";
            hotspot = new HotspotProfile
            {
                SSID = "DIRECT-" + suffix + "-" + AdvertisedName,
                AuthMode = Enum_IntelAuthMode.IntelAuthMode_Rsn_Psk,
                Algorithm = Enum_IntelAlgorithm.IntelAlgorithm_Ccmp,
                UserAlgorithm = Enum_IntelUserAlgorithm.IntelUserAlgorithm_Passphrase,
                PskPassphrase = "12345678",
                SecondaryKey = "12345678"
            };
            IsRadioOn = true;
            IsMyWiFiEnabled = true;
        }

        public string Version { get { return "1.0"; } }
        public string LogFilePath { get; private set; }
        public bool IsAdapterPresent { get { return true; } }
        public bool IsRadioOn { get; set; }
        public bool IsMyWiFiEnabled { get; set; }
        public bool IsHotSpotEnabled { get; set; }
        public bool IsICSAvailable { get { return false; } }
        public bool IsICSEnabled { get; set; }
        public bool IsWiMAXConnected { get { return false; } }
        public bool IsLite { get { return false; } }
        public bool IsConnecting { get; private set; }
        public string AdvertisedName { get; set; }
        public Device LocalDevice { get; private set; }

        /// <summary>The number of devices with a link open; every link fails here, so none.</summary>
        public int ConnectedDeviceCount { get { return 0; } }

        /// <summary>Raised when a scan ends, with the devices found.</summary>
        public event Action<List<Device>> ScanCompleted;

        /// <summary>Raised when a service link changes status.</summary>
        public event Action<Service, Enum_ConnectionStatus> ServiceStatusChanged;

        /// <summary>Raised when another device asks to open a service with this PC.</summary>
        public event Action<Service> ServiceRequested;

        /// <summary>Raised when pairing with a device needs PINs: the device and this PC's PIN to show.</summary>
        public event Action<Device, string> PairingPinRequested;

        /// <summary>Raised when a legacy-device connect ends: true when a device joined the hotspot.</summary>
        public event Action<bool> LegacyDeviceConnectCompleted;

        public void DebugLog(string moduleName, string message, Enum_LogEntrySeverity severity)
        {
            lock (logLock)
            {
                File.AppendAllText(LogFilePath, string.Format("{0:u} [{1}] {2}: {3}{4}",
                    DateTime.Now, severity, moduleName, message, Environment.NewLine));
            }
        }

        public void StartScan()
        {
            Task.Run(() => ScanCompleted?.Invoke(new List<Device>()));
        }

        /// <summary>Opens a service with a device; with no device in reach the link fails.</summary>
        public Service Connect(Device device, Enum_ServiceType serviceType)
        {
            Service service = new Service(device, serviceType) { Status = Enum_ConnectionStatus.Connecting };
            IsConnecting = true;
            Task.Run(() =>
            {
                IsConnecting = false;
                service.Status = Enum_ConnectionStatus.Failed;
                ServiceStatusChanged?.Invoke(service, Enum_ConnectionStatus.Failed);
            });
            return service;
        }

        public void Disconnect(Service service)
        {
            service.Close();
            ServiceStatusChanged?.Invoke(service, Enum_ConnectionStatus.Disconnected);
        }

        /// <summary>Accepts or declines a service another device asked for.</summary>
        public void AnswerServiceRequest(Service service, bool accept)
        {
            if (!accept)
            {
                service.Close();
            }
            ServiceStatusChanged?.Invoke(service, service.Status);
        }

        /// <summary>Answers a pairing request with the PIN the other device shows, or null to refuse it.</summary>
        public void SubmitPairingPin(Device device, string pin)
        {
            // No device is in reach, so nothing asks for a PIN and nothing waits for one.
        }

        public void ConnectLegacyDeviceViaPin(string pin)
        {
            Task.Run(() => LegacyDeviceConnectCompleted?.Invoke(false));
        }

        public void ConnectLegacyDeviceViaPushButton()
        {
            Task.Run(() => LegacyDeviceConnectCompleted?.Invoke(false));
        }

        public void StopConnectLegacyDevice()
        {
        }

        public HotspotProfile GetHotspotProfile()
        {
            return hotspot.Copy();
        }

        public void SetHotspotProfile(HotspotProfile profile)
        {
            hotspot = profile.Copy();
        }
    }
}
