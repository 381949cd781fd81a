using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// A device as the dashboard knows it: the device library's device plus what the dashboard
    /// adds to it.
    /// </summary>
    public class CCDevice
    {
        /// <summary>
        /// Wraps a device of the device library.
        /// </summary>
        /// <param name="miniDashDevice">The library's device.</param>
        /// <param name="isMe">True for this PC.</param>
        public CCDevice(Device miniDashDevice, bool isMe)
        {
            MiniDashDevice = miniDashDevice;
            IsMe = isMe;
            // Other PCs can hold briefcases, so they start as sync devices.
            IsSyncDevice = !isMe && (DeviceCategory)miniDashDevice.Category == DeviceCategory.Computer;
        }

        /// <summary>
        /// Gets the device library's device.
        /// </summary>
        public Device MiniDashDevice { get; private set; }

        /// <summary>
        /// Gets the unique id of the device.
        /// </summary>
        public string CCDeviceUID
        {
            get { return MiniDashDevice.DeviceUID; }
        }

        /// <summary>
        /// Gets whether this device is this PC.
        /// </summary>
        public bool IsMe { get; private set; }

        /// <summary>
        /// Gets or sets whether the device is shown on the Sync tab.
        /// </summary>
        public bool IsSyncDevice { get; set; }
    }
}
