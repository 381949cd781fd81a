using System.Windows;
using System.Windows.Controls;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// Interaction logic for SyncOptionsTab.xaml
    /// </summary>
    public partial class SyncOptionsTab : TabItem
    {
        /// <summary>
        /// Only loads the XAML. The tab itself has no content.
        /// </summary>
        public SyncOptionsTab()
        {
            InitializeComponent();
        }
    }
}
