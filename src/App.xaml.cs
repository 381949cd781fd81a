using System;
using System.Windows;
using Intel.FileSync;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.Database;
using Intel.Wireless.ComputeContinuum.Dashboard.Interface;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using Intel.Wireless.ComputeContinuum.Dashboard.Properties;
using Intel.Wireless.ComputeContinuum.Dashboard.Service;
using Intel.Wireless.ComputeContinuum.Dashboard.TestForms;
using Intel.Wireless.ComputeContinuum.Dashboard.View;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard
{
    /// <summary>
    /// The start of CCDash: creates the device library, the data and the controllers, holds them
    /// for the other parts, and shows the main window.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The oldest device library the dashboard works with.
        /// </summary>
        private static readonly Version RequiredLibraryVersion = new Version(1, 0);

        /// <summary>
        /// The tabs of the main window, in their order.
        /// </summary>
        public enum TabName
        {
            Nearby,
            Favorites,
            WhatCanIDoNow,
            Sync
        }

        /// <summary>Gets the device library's controller.</summary>
        public static MiniDashboardController Controller { get; private set; }

        /// <summary>Gets the device data.</summary>
        public static IDataStore DataStore { get; private set; }

        /// <summary>Gets the wrapper of the device library.</summary>
        public static IPanLibrary PanLibrary { get; private set; }

        /// <summary>Gets the service controller.</summary>
        public static IServiceController ServiceController { get; private set; }

        /// <summary>Gets the favourites manager.</summary>
        public static FavoritesManager Favorites { get; private set; }

        /// <summary>Gets the dashboard's stored values.</summary>
        public static DB DB { get; private set; }

        /// <summary>Gets the briefcase sync library.</summary>
        public static SyncManager SyncManager { get; private set; }

        /// <summary>Gets the main window.</summary>
        public static HomeView HomeView { get; private set; }

        /// <summary>Gets the main window's view model.</summary>
        public static HomeViewModel HomeViewModel { get; private set; }

        /// <summary>Gets or sets the main window; dialogs are laid over it.</summary>
        public static new Window MainWindow { get; set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Controller = new MiniDashboardController();
            PanLibrary = new PanLibraryWrapper(Controller);
            DataStore = new DataStore(Controller, PanLibrary);
            ServiceController = new ServiceController(Controller);
            Favorites = new FavoritesManager(Settings.Default.Favorites, data =>
            {
                Settings.Default.Favorites = data;
                Settings.Default.Save();
            });
            DB = new DB();
            SyncManager = new SyncManager();
            Log.WriteToLog("CCDash started with device library " + Controller.Version, Enum_LogEntrySeverity.LogInfo);
            TCF.Log("CCDash started with device library {0}", Controller.Version);

            HomeViewModel = new HomeViewModel();
            HomeView = new HomeView { DataContext = HomeViewModel };
            MainWindow = HomeView;
            base.MainWindow = HomeView;
            HomeView.Show();
            if (new Version(Controller.Version) < RequiredLibraryVersion)
            {
                MessageBoxView.Show(MessageBoxContentType.PanVersionMissingOrOutOfDate);
            }
            if (!PanLibrary.IsDashboardLaunched)
            {
                MessageBoxView.Show(MessageBoxContentType.Welcome);
                PanLibrary.IsDashboardLaunched = true;
            }
            PanLibrary.StartScan();
        }

        /// <summary>
        /// Shows a tab of the main window.
        /// </summary>
        public static void SelectTabItem(TabName tab)
        {
            HomeView.DeviceTabs.tabControl.SelectedIndex = (int)tab;
        }

        /// <summary>
        /// Writes an exception to the log.
        /// </summary>
        public static void LogException(Exception ex)
        {
            Log.WriteToLog(ex.ToString(), Enum_LogEntrySeverity.LogError);
            TCF.Log("{0}", ex);
        }
    }
}
