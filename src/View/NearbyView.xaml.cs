using System;
using System.ComponentModel;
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

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is HomeViewModel)
            {
                ((HomeViewModel)e.OldValue).PropertyChanged -= OnHomeViewModelPropertyChanged;
            }
            if (e.NewValue is HomeViewModel)
            {
                ((HomeViewModel)e.NewValue).PropertyChanged += OnHomeViewModelPropertyChanged;
                ShowInfoMsg();
            }
        }

        private void OnHomeViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "NearbyInfoMsg")
            {
                ShowInfoMsg();
            }
        }

        /// <summary>
        /// Shows the message grid named after the current NearbyInfoMsg and hides the others.
        /// </summary>
        private void ShowInfoMsg()
        {
            InfoMsgEnum current = ((HomeViewModel)DataContext).NearbyInfoMsg;
            foreach (InfoMsgEnum msg in Enum.GetValues(typeof(InfoMsgEnum)))
            {
                Grid grid = FindName(msg.ToString()) as Grid;
                if (grid != null)
                {
                    grid.Visibility = msg == current ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        private void OnShowCategoriesChanged(object sender, RoutedEventArgs e)
        {
            App.HomeViewModel.ApplyFilter("GetCategoryFolders", CB_ShowCategories.IsChecked == true);
        }

        private void OnBackClicked(object sender, RoutedEventArgs e)
        {
            App.HomeViewModel.LeaveFolder();
        }

        private void OnNodeDoubleClick(object sender, MouseButtonEventArgs e)
        {
            App.HomeViewModel.OpenFolder((Node)((FrameworkElement)sender).DataContext);
        }
    }
}
