using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Widgets
{
    public partial class ScanProgress : UserControl
    {
        /// <summary>
        /// This view adds no behaviour of its own beyond the markup loaded by InitializeComponent.
        /// </summary>
        public ScanProgress()
        {
            InitializeComponent();
        }
    }
}
