using System.Windows.Media;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// The device view model ("DVM") behind a device tile. Folder nodes use one built with null.
    /// </summary>
    public class NodeViewModel : ViewModelBase
    {
        private bool isAvailable;

        /// <summary>
        /// Creates the view model of a device; null gives the view model of a folder node.
        /// </summary>
        /// <param name="device">The device, or null.</param>
        public NodeViewModel(CCDevice device)
        {
            Device = device;
            isAvailable = device != null;
        }

        /// <summary>
        /// Gets the device, null for a folder node.
        /// </summary>
        public CCDevice Device { get; private set; }

        /// <summary>
        /// Gets or sets the name the user gave the device, or null for the device's own name.
        /// </summary>
        public string CustomName { get; set; }

        /// <summary>
        /// Gets the name shown on the tile.
        /// </summary>
        public string DisplayName
        {
            get { return Device == null ? string.Empty : CustomName ?? Device.MiniDashDevice.Name; }
        }

        /// <summary>
        /// Gets or sets whether the device is in reach (found by the last scan).
        /// </summary>
        public bool IsAvailable
        {
            get { return isAvailable; }
            set
            {
                isAvailable = value;
                OnPropertyChanged("IsAvailable");
            }
        }

        /// <summary>
        /// Gets the connection state of the device.
        /// </summary>
        public Enum_ConnectionStatus ConnectionStatus
        {
            get { return Device == null ? Enum_ConnectionStatus.Disconnected : Device.MiniDashDevice.ConnectionStatus; }
        }

        /// <summary>
        /// Gets the tile image for the device's category.
        /// </summary>
        public ImageSource Image
        {
            get { return ImageHelper.GetImage(Device); }
        }

        /// <summary>
        /// Tells the bindings that the device's name or state changed.
        /// </summary>
        public void Refresh()
        {
            OnPropertyChanged("DisplayName");
            OnPropertyChanged("ConnectionStatus");
            OnPropertyChanged("Image");
        }
    }
}
