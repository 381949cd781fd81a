using System.Windows.Controls;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// The tile of a device: its image, name and connection state. Its DataContext is a Node.
    /// </summary>
    public partial class DeviceNodeView : UserControl
    {
        public DeviceNodeView()
        {
            InitializeComponent();
        }
    }
}
