/*
 * A window that takes part in the carousel through ICarouselWindow. It supplies freshly built
 * visuals for its selected and unselected tab, records its loaded size as the restore size, and
 * tracks whether it is still anchored. It starts anchored, and a left-button drag that moves it
 * clears IsAnchored through LocationChanged. A right-click recenters it on its owner, and tear-off
 * only collapses it. A set of static routed commands with key gestures is also defined for raising
 * transfer events from the keyboard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
	public partial class SyncActivityView : global::System.Windows.Window, CarouselView.ICarouselWindow
    {
        public SyncActivityView()
        {
            InitializeComponent();

            // Starts anchored; the only place shown that changes it is a drag, and that only ever
            // sets it to false.
            IsAnchored = true;

            MouseRightButtonDown += new MouseButtonEventHandler(SyncActivityView_MouseRightButtonDown);
            LocationChanged += new EventHandler(SyncActivityView_LocationChanged);
            Loaded += new RoutedEventHandler(SyncActivityView_Loaded);
        }

        public double RestoreWidth
        {
            get;
            set;
        }

        public double RestoreHeight
        {
            get;
            set;
        }


        void SyncActivityView_Loaded(object sender, RoutedEventArgs e)
        {
            // Taken in Loaded so the values reflect the size after layout, not before it.
            RestoreWidth = Width;
            RestoreHeight = Height;
        }

        void SyncActivityView_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right-click moves the window back to its owner; this move happens outside a drag,
            // so IsAnchored is not cleared.
            CarouselView.CenterOnOwner(this);
        }

        protected override void OnClosing(global::System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
        }


        private void OnActivated(object sender, EventArgs e)
        {
        }

        private void OnDeactivated(object sender, EventArgs e)
        {
        }

        void SyncActivityView_LocationChanged(object sender, EventArgs e)
        {
            // Only moves made while the user drags un-anchor the window; programmatic moves such
            // as CenterOnOwner leave it anchored.
            if ( mDragging && IsAnchored )
            {
                IsAnchored = false;
            }
        }


        /// <summary>
        /// True only while DragMove is running inside OnMouseLeftButtonDown.
        /// </summary>
        private bool mDragging;

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Set before DragMove, which blocks until the button is released and raises
            // LocationChanged during the drag. The move loop usually takes the button-up, so the
            // flag is cleared here once DragMove returns.
            mDragging = true;
            DragMove();
            mDragging = false;
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A second reset, for a button-up that reaches the window after DragMove has returned.
            mDragging = false;
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
        }


        private void OnTearOffClicked(object sender, RoutedEventArgs e)
        {
            // Collapsing hides the window without closing it, so the instance and its state remain
            // available.
            Visibility = Visibility.Collapsed;
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Each read builds a new visual tree, because an element can have only one parent.
        /// mTransferStatus is imitated by copying its Style and DataContext onto a new Control
        /// rather than reusing the element.
        /// </summary>
        public System.Windows.UIElement SelectedTabContent
        {
            get
            {
                Viewbox vb = new Viewbox();
                vb.Stretch = Stretch.Uniform;

                vb.Margin = new Thickness(2);

                StackPanel stackPanel = new StackPanel();

                StackPanel playerStackPanel = new StackPanel();
                playerStackPanel.Margin = new Thickness(4);

                // Copy the style, to ignore the focus state
                global::System.Windows.Controls.Control ctrla = new global::System.Windows.Controls.Control();
                ctrla.Style = mTransferStatus.Style;
                ctrla.DataContext = mTransferStatus.DataContext;
                playerStackPanel.Children.Add(ctrla);
                global::System.Windows.Controls.Control ctrlb = new global::System.Windows.Controls.Control();
                // An empty Control with no style, added after the copied one.
                playerStackPanel.Children.Add(ctrlb);

                // SelectedTabBackground
                Brush selectedTabBackground = FindResource("BackgroundBrush") as Brush;
                // FindResource throws if the key is missing; if it exists but is not a Brush, the
                // as-cast gives null and the panel has no background.
                stackPanel.Background = selectedTabBackground;
                stackPanel.Children.Add(playerStackPanel);

                vb.Child = stackPanel;
                return vb;
            }
        }

        /// <summary>
        /// Also rebuilt on every read: a uniform Viewbox with one Control filled with the
        /// BackgroundFillBrush resource.
        /// </summary>
        public System.Windows.UIElement UnselectedTabContent
        {
            get
            {
                Viewbox vb = new Viewbox();
                vb.Stretch = Stretch.Uniform;

                vb.Margin = new Thickness(0);

                global::System.Windows.Controls.Control ctrla = new global::System.Windows.Controls.Control();
                vb.Child = ctrla;

                Brush unselectedTabBackground = FindResource("BackgroundFillBrush") as Brush;
                ctrla.Background = unselectedTabBackground;

                return vb;
            }
        }

        /// <summary>
        /// Auto-property with no change notification; the constructor and the drag check are the
        /// only writers shown.
        /// </summary>
        public bool IsAnchored { get; set; }


        #region Workaround for keyboard events.
        /// <summary>
        /// Binds Ctrl+C, Ctrl+P and Ctrl+E to the three static routed commands, so the keys raise
        /// those commands from this window.
        /// </summary>
        private void InitializeWorkaround()
        {
            KeyGesture transferCompletedKeyGesture = new KeyGesture(Key.C, ModifierKeys.Control);
            KeyGesture progressChangedKeyGesture = new KeyGesture(Key.P, ModifierKeys.Control);
            KeyGesture errorKeyGesture = new KeyGesture(Key.E, ModifierKeys.Control);

            InputBinding keyBindingTransferCompleted = new InputBinding(FireTransferCompletedEvent, transferCompletedKeyGesture);
            InputBinding keyBindingProgressChanged = new InputBinding(FireProgressChangedEvent, progressChangedKeyGesture);
            InputBinding keyBindingError = new InputBinding(FireErrorEvent, errorKeyGesture);

            InputBindings.Add(keyBindingTransferCompleted);
            InputBindings.Add(keyBindingProgressChanged);
            InputBindings.Add(keyBindingError);
        }

        /// <summary>
        /// Both help handlers forward straight to DashboardHelp, which decides the topic and
        /// whether help is available.
        /// </summary>
        private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DashboardHelp.Help_Executed(sender, e);
        }

        private void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            DashboardHelp.Help_CanExecute(sender, e);
        }


        /// <summary>
        /// Static, so one command object is shared by every instance and by any handler bound to
        /// it.
        /// </summary>
        public static RoutedCommand FireTransferCompletedEvent = new RoutedCommand();
        public static RoutedCommand FireProgressChangedEvent = new RoutedCommand();
        public static RoutedCommand FireErrorEvent = new RoutedCommand();

        #endregion
    }
}
