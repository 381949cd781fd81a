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
        /// Only loads the XAML. Its two check boxes bind to a SyncGlobalOptionsViewModel set as
        /// the DataContext.
        /// </summary>
        public SyncOptionsTab()
        {
            InitializeComponent();
        }
    }
}
