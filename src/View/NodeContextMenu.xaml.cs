#region

using System.Windows;
using System.Windows.Controls;

#endregion

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    public partial class NodeContextMenu : ContextMenu
    {
        public NodeContextMenu()
        {
            InitializeComponent();
        }

        private void ContextMenu_Loaded(object sender, RoutedEventArgs e)
        {
            // Scales a 230-unit base size by the home view's ratios, so a ratio of 1.5 gives 345.
            // Runs on each Loaded event and needs App.HomeView to be set.
            Width = 230 * App.HomeView.RatioWidth;
            Height = 230 * App.HomeView.RatioHeight;
        }
    }
}
