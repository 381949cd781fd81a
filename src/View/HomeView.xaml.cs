using System.Windows;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// The main window of the dashboard.
    /// </summary>
    public partial class HomeView : Window
    {
        private const double DesignWidth = 800;
        private const double DesignHeight = 600;

        public HomeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the ratio of the window's width to the width it was designed for.
        /// </summary>
        public double RatioWidth
        {
            get { return ActualWidth > 0 ? ActualWidth / DesignWidth : 1; }
        }

        /// <summary>
        /// Gets the ratio of the window's height to the height it was designed for.
        /// </summary>
        public double RatioHeight
        {
            get { return ActualHeight > 0 ? ActualHeight / DesignHeight : 1; }
        }
    }
}
