/*
 * Starts a drag-and-drop of this control's DataContext with the Link effect. It does so once the
 * left button has gone down inside the control and the pointer has then moved past the system drag
 * threshold.
 */
using System;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using System.Windows.Input;
using System.Windows;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// Interaction logic for BriefcaseNodeView.xaml
    /// </summary>
    public partial class BriefcaseNodeView : UserControl
    {
        public BriefcaseNodeView()
        {
            this.InitializeComponent();
        }

        #region Event Handlers

        /// <summary>
        /// Point where the left button went down, taken relative to the window root by
        /// GetPosition(null). HandleMouseMove measures against it, so both reads must use the same
        /// reference.
        /// </summary>
        Point dragStart = new Point();
        private void HandleMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                dragStart = e.GetPosition(null);
            }
        }

        private void HandleMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point position = e.GetPosition(null);
                // Either axis alone past its threshold starts the drag. For example, with a
                // horizontal threshold of 4, a 5-pixel sideways move is enough.
                if (Math.Abs(position.X - dragStart.X) > SystemParameters.MinimumHorizontalDragDistance
                    || Math.Abs(position.Y - dragStart.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    DragDropEffects effects = DragDropEffects.Link;
                    DragDrop.DoDragDrop(this, this.DataContext, effects);
                }
            }
        }
        #endregion
    }
}
