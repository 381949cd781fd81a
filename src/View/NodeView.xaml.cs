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
            // The menu is this control's ContextMenu and takes the node from its DataContext.
            this.InitializeComponent();
        }
    }
}
