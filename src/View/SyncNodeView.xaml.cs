/*
 * A device node that both starts drags of nodes and accepts briefcase drops. Pressing the left
 * button on a NodeView records the node and the point; moving past the system drag threshold then
 * drags the node's DataContext, as Copy if Ctrl is held and as Move otherwise. A drop carrying a
 * SyncBriefcaseViewModel adds its briefcase to the SyncDeviceViewModel's sync job and refreshes
 * that device's briefcase list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// Interaction logic for SyncNodeView.xaml
    /// </summary>
    public partial class SyncNodeView : UserControl
    {
        /// <summary>
        /// Drop format to look for. WPF stores a plain object passed to DoDragDrop under its type's
        /// full name, so a dragged SyncBriefcaseViewModel is found under this name.
        /// </summary>
        private static readonly string BriefcaseDragFormatName = typeof(SyncBriefcaseViewModel).FullName;
        private NodeView mDraggedNode;
        private Point mStartDragPoint = new Point();
        private bool mIsCtrlKeyPressed = false;

        public SyncNodeView()
        {
            InitializeComponent();
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Null when the sender is not a NodeView, which also stops UserControl_MouseMove from
            // starting a drag.
            mDraggedNode = sender as NodeView;
            if (null != mDraggedNode)
            {
                this.mStartDragPoint = e.GetPosition(null);
            }
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && null != mDraggedNode)
            {
                Point mousePosition = e.GetPosition(null);
                if (Math.Abs(mousePosition.X - this.mStartDragPoint.X) > SystemParameters.MinimumHorizontalDragDistance
                    || Math.Abs(mousePosition.Y - this.mStartDragPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    DragDropEffects dragEffects = DragDropEffects.Move;
                    // Ctrl held as this drag starts picks Copy, else Move.
                    this.mIsCtrlKeyPressed = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
                    if (this.mIsCtrlKeyPressed)
                        dragEffects = DragDropEffects.Copy;

                    DragDrop.DoDragDrop(mDraggedNode,
                                     mDraggedNode.DataContext,
                                     dragEffects);
                }
            }
        }

        private void ucNodeControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Refreshes mIsCtrlKeyPressed from the live key states on each drag step, so pressing
            // or releasing Ctrl mid-drag is recorded.
            IsCtrlKeyPressed(e.KeyStates);
        }

        private bool IsCtrlKeyPressed(DragDropKeyStates keyStates)
        {
            if ((keyStates & DragDropKeyStates.ControlKey) > 0)
            {
                this.mIsCtrlKeyPressed = true;
            }
            else
            {
                this.mIsCtrlKeyPressed = false;
            }

            return this.mIsCtrlKeyPressed;
        }
        #region Events

        private void HandleManageBriefcasesExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        private void HandleDragEnter(object sender, DragEventArgs args)
        {
            if (args.Data.GetDataPresent(BriefcaseDragFormatName))
            {
                // Only briefcase data gets the source's allowed effects; any other data keeps the
                // effects the event arrived with.
                args.Effects = args.AllowedEffects;
            }
            args.Handled = true;
        }

        private void HandleDrop(object sender, DragEventArgs args)
        {
            if (args.Data.GetDataPresent(BriefcaseDragFormatName))
            {
                object data = args.Data.GetData(BriefcaseDragFormatName);
                SyncBriefcaseViewModel briefcase = data as SyncBriefcaseViewModel;

                object targetContext = this.DataContext;
                SyncDeviceViewModel device = targetContext as SyncDeviceViewModel;
                // A drop onto a node whose DataContext is not a SyncDeviceViewModel changes
                // nothing but is still marked handled.
                if (device != null)
                {
                    device.SyncJob.AddBriefcase(briefcase.Briefcase);
                    // AddBriefcase changes the job, and UpdateBriefcases then refreshes the
                    // device's view of it, so it must come after the add.
                    device.UpdateBriefcases();
                }
            }
            args.Handled = true;
        }
        #endregion
    }
}
