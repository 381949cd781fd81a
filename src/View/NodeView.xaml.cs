using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using sc = System.ComponentModel;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs; 

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    public partial class NodeView : UserControl
    {
        public NodeView()
        {
            // Builds the XAML tree; TheContextMenu and TheDeviceNode stay null until this runs.
            // Both share one Grid cell, and the device node, declared later, draws above the menu.
            this.InitializeComponent();
        }
    }
}
