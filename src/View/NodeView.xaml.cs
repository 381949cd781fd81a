using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Interactivity;
using sc = System.ComponentModel;
using Microsoft.Expression.Controls.Primitives;
using Microsoft.Windows.Design.Interaction;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs; 
using Intel.Wireless.ComputeContinuum.Dashboard.View.Infrastructure;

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
