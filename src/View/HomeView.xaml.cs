using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;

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

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            GlassHelper.EnableBlurBehindWindow(DeviceTabs, this);
        }

        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            App.HomeViewModel.ApplyFilter("SearchString", TB_Search.Text);
        }

        private void OnAddLegacyDeviceClicked(object sender, RoutedEventArgs e)
        {
            AddLegacyDeviceMethodsDialog.AddLegacyDevice();
        }

        private void OnOptionsClicked(object sender, RoutedEventArgs e)
        {
            DialogLauncher.ShowOptions();
        }

        private void OnAboutClicked(object sender, RoutedEventArgs e)
        {
            DialogLauncher.ShowAbout();
        }

        /// <summary>
        /// F1 opens the help topic of the tab shown.
        /// </summary>
        private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            switch ((App.TabName)DeviceTabs.tabControl.SelectedIndex)
            {
                case App.TabName.Nearby: DashboardHelp.LaunchHelp(HelpTopicsEnum.Dashboard_Nearby); break;
                case App.TabName.Favorites: DashboardHelp.LaunchHelp(HelpTopicsEnum.Dashboard_Favorite); break;
                case App.TabName.WhatCanIDoNow: DashboardHelp.LaunchHelp(HelpTopicsEnum.Dashboard_WCIDN); break;
                default: DashboardHelp.LaunchHelp(HelpTopicsEnum.Default); break;
            }
        }
    }
}
