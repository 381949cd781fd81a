using System.Windows;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// What the small tear-off windows (such as the sync activity window) share.
    /// </summary>
    public static class CarouselView
    {
        /// <summary>
        /// A tear-off window: its size to restore, its thumbnails when selected or not, and
        /// whether it is still anchored where it was opened.
        /// </summary>
        public interface ICarouselWindow
        {
            /// <summary>
            /// Gets or sets the width the window returns to.
            /// </summary>
            double RestoreWidth { get; set; }

            /// <summary>
            /// Gets or sets the height the window returns to.
            /// </summary>
            double RestoreHeight { get; set; }

            /// <summary>
            /// Gets a new thumbnail of the window when it is selected.
            /// </summary>
            UIElement SelectedTabContent { get; }

            /// <summary>
            /// Gets a new thumbnail of the window when it is not selected.
            /// </summary>
            UIElement UnselectedTabContent { get; }

            /// <summary>
            /// Gets or sets whether the window is still where it was opened.
            /// </summary>
            bool IsAnchored { get; set; }
        }

        /// <summary>
        /// Centres the window on its owner, or on the main window when it has none.
        /// </summary>
        public static void CenterOnOwner(Window window)
        {
            Window owner = window.Owner ?? Application.Current.MainWindow;
            window.Left = owner.Left + (owner.ActualWidth - window.ActualWidth) / 2;
            window.Top = owner.Top + (owner.ActualHeight - window.ActualHeight) / 2;
        }
    }
}
