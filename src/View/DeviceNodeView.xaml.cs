using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// The tile of a device: its image, name and connection state. Its DataContext is a Node; a
    /// DeviceNode can be dragged up (to the Favourites Back button).
    /// </summary>
    public partial class DeviceNodeView : UserControl
    {
        private Point dragStart;

        public DeviceNodeView()
        {
            InitializeComponent();
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            dragStart = e.GetPosition(null);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            DeviceNode node = DataContext as DeviceNode;
            if (node != null && e.LeftButton == MouseButtonState.Pressed)
            {
                Point position = e.GetPosition(null);
                double dx = Math.Abs(position.X - dragStart.X), dy = Math.Abs(position.Y - dragStart.Y);
                // Only a mostly vertical move drags (up to the Back button); a horizontal one swipes the carousel.
                if (dy > SystemParameters.MinimumVerticalDragDistance && dy > dx)
                {
                    DragDrop.DoDragDrop(this, new DataObject(typeof(DeviceNode), node), DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
        }
    }
}
