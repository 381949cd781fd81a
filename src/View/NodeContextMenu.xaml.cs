/*
 * Context menu for dashboard nodes that, on opening, takes the data context of the element it was
 * placed on so its handlers act on that node. Opening relabels the favourite toggle for device
 * nodes and rebuilds the Copy to Group and Move to Group submenus from the favourite folders.
 * Loading scales its size to the home view, and click handlers pass the node to App.Favorites,
 * App.ServiceController, DialogLauncher or the home view model.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using MiniDashboardLib;

#endregion

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    public partial class NodeContextMenu : ContextMenu
    {
        public NodeContextMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the node the menu was opened on.
        /// </summary>
        private Node Node
        {
            get { return DataContext as Node; }
        }

        private void ContextMenu_Loaded(object sender, RoutedEventArgs e)
        {
            // The base size is 230 by 230, scaled by the home view's ratios; for example, a
            // RatioWidth of 1.5 gives a width of 345.
            Width = 230 * App.HomeView.RatioWidth;
            Height = 230 * App.HomeView.RatioHeight;
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // The DataContext is replaced on every opening, so Node is whatever element the menu
            // last opened on; a PlacementTarget that is not a FrameworkElement makes this cast
            // throw.
            DataContext = ((FrameworkElement)PlacementTarget).DataContext;
            DeviceNode device = Node as DeviceNode;
            // Non-device nodes count as not favourite, which hides both group submenus.
            bool favorite = device != null && App.Favorites.IsFavorite(device.Device.CCDeviceUID);
            if (device != null)
            {
                MI_Favorite.Header = favorite ? "Remove from Favorites" : "Add to Favorites";
            }
            FillGroups(MI_CopyToGroup, favorite, false);
            FillGroups(MI_MoveToGroup, favorite, true);
        }

        /// <summary>
        /// Lists the groups under a Copy to Group or Move to Group item; a move is from the group
        /// open on the Favourites tab, or from the root when none is.
        /// </summary>
        private void FillGroups(MenuItem menu, bool favorite, bool move)
        {
            menu.Items.Clear();
            menu.Visibility = favorite ? Visibility.Visible : Visibility.Collapsed;
            DeviceNode device = Node as DeviceNode;
            // Math.Max raises any opened id below RootFolderId to the root, so a move then comes
            // from the root folder.
            int sourceFolderId = Math.Max(App.HomeViewModel.CurrentFilters.CurrentlyOpenedFavoritesFolderId, FavoritesManager.RootFolderId);
            foreach (KeyValuePair<int, string> folder in App.Favorites.Folders)
            {
                // Each click handler captures this item's own folder id, plus the device and
                // source folder as they were when the menu opened.
                int folderId = folder.Key;
                MenuItem item = new MenuItem { Header = folder.Value };
                if (move)
                {
                    item.Click += (s, e) => App.Favorites.MoveFavoriteDeviceToFavoriteFolder(device, sourceFolderId, folderId);
                }
                else
                {
                    item.Click += (s, e) => App.Favorites.CopyFavoriteDeviceToFavoriteFolder(device, folderId);
                }
                menu.Items.Add(item);
            }
            // An empty folder list disables the submenu instead of leaving it with no items.
            menu.IsEnabled = menu.Items.Count > 0;
        }

        #region DeviceMenu

        private void OnChatClicked(object sender, RoutedEventArgs e)
        {
            App.ServiceController.Connect(Node.DVM, Enum_ServiceType.Chat);
        }

        private void OnSendFilesClicked(object sender, RoutedEventArgs e)
        {
            App.ServiceController.Connect(Node.DVM, Enum_ServiceType.FileTransfer);
        }

        private void OnFavoriteClicked(object sender, RoutedEventArgs e)
        {
            // This cast, and the ones below, throw InvalidCastException if the node is of another
            // type.
            App.Favorites.ToggleFavorite((DeviceNode)Node);
        }

        private void OnRenameDeviceClicked(object sender, RoutedEventArgs e)
        {
            DialogLauncher.RenameDevice((DeviceNode)Node);
        }

        private void OnBlockDeviceClicked(object sender, RoutedEventArgs e)
        {
            DialogLauncher.BlockDevice((DeviceNode)Node);
        }

        #endregion

        #region LocalDeviceMenu

        private void OnSetComputerNameClicked(object sender, RoutedEventArgs e)
        {
            DialogLauncher.SetComputerName();
        }

        #endregion

        #region CategoryFolderMenu and FavoriteFolderMenu

        private void OnOpenFolderClicked(object sender, RoutedEventArgs e)
        {
            App.HomeViewModel.OpenFolder(Node);
        }

        private void OnRenameGroupClicked(object sender, RoutedEventArgs e)
        {
            DialogLauncher.RenameGroup((FavoriteFolderNode)Node);
        }

        private void OnDeleteGroupClicked(object sender, RoutedEventArgs e)
        {
            DialogLauncher.DeleteGroup((FavoriteFolderNode)Node);
        }

        #endregion
    }
}
