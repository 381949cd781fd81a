using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// The Nearby tab: the device or category-folder tiles of HomeViewModel.NearbyNodes and the
    /// info message HomeViewModel.NearbyInfoMsg names. Its DataContext is the HomeViewModel.
    /// </summary>
    public partial class NearbyView : UserControl
    {
        public NearbyView()
        {
            InitializeComponent();
        }

        private void OnShowCategoriesChanged(object sender, RoutedEventArgs e)
        {
            App.HomeViewModel.ApplyFilter("GetCategoryFolders", CB_ShowCategories.IsChecked == true);
        }

        private void OnBackClicked(object sender, RoutedEventArgs e)
        {
            App.HomeViewModel.LeaveFolder(false);
        }

        private void OnNodeDoubleClick(object sender, MouseButtonEventArgs e)
        {
            App.HomeViewModel.OpenFolder((Node)((FrameworkElement)sender).DataContext);
        }
    }
}
