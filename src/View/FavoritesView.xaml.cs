using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using PixelLab.Wpf;
using System.Diagnostics;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// Interaction logic for FavoritesView.xaml
    /// </summary>
    public partial class FavoritesView : UserControl
    {
        /// <summary>
        /// Both cursors are static, so they are loaded once from the application resources and
        /// shared by every instance of this view.
        /// </summary>
        private static Cursor mGrabCursor;
        private static Cursor mGrabbingCursor;
        private bool mDragging;
        private double mStartDraggingX;

        /// <summary>
        /// If a cursor resource is missing, strm stays null for the grab cursor, and the grabbing
        /// cursor reuses the stream already read for the grab cursor.
        /// </summary>
        static FavoritesView()
        {
            //----Create the Grab cursor----
            var res = System.Windows.Application.GetResourceStream(new System.Uri("/CCDash;component/Images/Cursors/NewGrab.cur", System.UriKind.Relative));
            System.IO.Stream strm = null;
            if (res != null)
            {
                strm = res.Stream;
                // Rewinds the stream so the Cursor constructor reads the .cur data from its first
                // byte.
                strm.Seek(0, System.IO.SeekOrigin.Begin);
            }
            mGrabCursor = new System.Windows.Input.Cursor(strm);

            //----Create the Grabbing cursor----
            res = System.Windows.Application.GetResourceStream(new System.Uri("/CCDash;component/Images/Cursors/NewGrabbing.cur", System.UriKind.Relative));
            if (res != null)
            {
                strm = res.Stream;
                strm.Seek(0, System.IO.SeekOrigin.Begin);
            }
            mGrabbingCursor = new System.Windows.Input.Cursor(strm);
        }

    public FavoritesView()
        {
            InitializeComponent();
        }

        private void OnNearbyDevicesLinkClicked(object sender, System.EventArgs arg)
        {
            //----Select the Nearby tab so the user can see the 'No Favorites detected' message----
            HomeView home = App.MainWindow as HomeView;
            if (home != null)
            {
                home.DeviceTabs.tabControl.SelectedIndex = (int)App.TabName.Nearby; //index 0 is the Nearby Devices tab
            }
        }

        private void OnRefreshLinkClicked(object sender, System.EventArgs arg)
        {            
            App.HomeViewModel.RefreshCommand.Execute(null);
        }

        private void OnTurnOnMyWiFiLinkClicked(object sender, System.EventArgs arg)
        {
            App.HomeViewModel.ToggleMyWiFiCommand.Execute(null);
        }

        private void OnShowOfflineFavoritesLinkClicked(object sender, RoutedEventArgs e)
        {
            //----Check the "Show Offline Favorites" checkbox----
            CB_FavoriteOfflineFavorites.IsChecked = true;
            //----Apply the filter----
            App.HomeViewModel.ApplyFilterCommand.Execute(new object[] { "IncludeOfflineFavorites", true });
        }

        /// <summary>
        /// Opens the Add Group dialog; the Click handler of BTN_FavDevices_AddGroup.
        /// </summary>
        private void OnAddGroupClicked(object sender, RoutedEventArgs e)
        {
            Dialogs.DialogLauncher.AddGroup();
        }

        private void ZCFavoriteNodes_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The scroller is looked up through the main window's visual tree, not through the
            // ZCFavoriteNodes field, and the result is used without a null check.
            ZapScroller favoriteNodes = Utilities.FindChildByTypeAndName<ZapScroller>(App.MainWindow, "ZCFavoriteNodes");

            // Dragging starts only with the left button and at least two items, because with a
            // single item there is nothing to swipe to.
            if (e.LeftButton == MouseButtonState.Pressed && ( favoriteNodes.ItemCount > 1 ))
            {
                mDragging = true;

                //----Change the cursor to the Grabbing cursor----
                ZCFavoriteNodes.Cursor = mGrabbingCursor;

                //----Keep track of the X coord of the mouse----
                mStartDraggingX = e.GetPosition(ZCFavoriteNodes).X;
            }
        }

        private void ZCFavoriteNodes_MouseUp(object sender, MouseButtonEventArgs e)
        {           
            if (mDragging )
            {
                mDragging = false;

                //----Change the cursor back to the Grab cursor----
                ZCFavoriteNodes.Cursor = mGrabCursor;
            }
        }

        private void ZCFavoriteNodes_MouseEnter(object sender, MouseEventArgs e)
        {
            ZapScroller favoriteNodes = Utilities.FindChildByTypeAndName<ZapScroller>(App.MainWindow, "ZCFavoriteNodes");

            // The grab cursor is offered only when there is more than one item to scroll through.
            if ( favoriteNodes.ItemCount > 1 )
            {
                // If the pointer comes back in while a drag is still held, the grabbing cursor is
                // restored.
                if (e.LeftButton == MouseButtonState.Pressed && mDragging)
                {
                    ZCFavoriteNodes.Cursor = mGrabbingCursor;
                }
                else
                {
                    ZCFavoriteNodes.Cursor = mGrabCursor;
                }
            }
            else
            {
                //----There are not enough Favorites to show the Grab cursor----
                ZCFavoriteNodes.Cursor = Cursors.Arrow;
            }
        }

        private void ZCFavoriteNodes_MouseLeave(object sender, MouseEventArgs e)
        {
            //----Change cursor back to the Default pointer----
            ZCFavoriteNodes.Cursor = Cursors.Arrow;
        }

        private void ZCFavoriteNodes_MouseMove(object sender, MouseEventArgs e)
        {
            if (mDragging && e.LeftButton == MouseButtonState.Pressed)
            {
                // A leftward drag advances to the next item, and a rightward drag goes back to the
                // previous one.
                if (mStartDraggingX > e.GetPosition(ZCFavoriteNodes).X)
                {
                    //----The user is dragging to the Left in order to bring in the next node----
                    if (mStartDraggingX - e.GetPosition(ZCFavoriteNodes).X > 15) //Have the user drag 15 pixels first
                    {
                        //----Reset the mouse pointer's X coord for the next mouse move----
                        mStartDraggingX = e.GetPosition(ZCFavoriteNodes).X;

                        //----Display the next item----
                        ZapScroller favoriteNodes = Utilities.FindChildByTypeAndName<ZapScroller>(App.MainWindow, "ZCFavoriteNodes");
                        if (favoriteNodes != null)
                        {
                            // The index is clamped so it never goes past the last item or below
                            // the first one.
                            if (favoriteNodes.CurrentItemIndex < favoriteNodes.ItemCount - 1)
                            {
                                favoriteNodes.CurrentItemIndex += 1;
                            }
                        }
                    }
                }
                else if (mStartDraggingX < e.GetPosition(ZCFavoriteNodes).X)
                {
                    //----The user is dragging to the Right in order to bring the last node----

                    Point position = e.GetPosition(ZCFavoriteNodes);
                    if (position.X - mStartDraggingX > 15) //Have the user drag 15 pixels first
                    {
                        //----Reset the mouse pointer's X coord for the next mouse move----
                        mStartDraggingX = e.GetPosition(ZCFavoriteNodes).X;

                        //----Display the last item----
                        ZapScroller favoriteNodes = Utilities.FindChildByTypeAndName<ZapScroller>(App.MainWindow, "ZCFavoriteNodes");
                        if (favoriteNodes != null)
                        {
                            if (favoriteNodes.CurrentItemIndex > 0)
                            {
                                favoriteNodes.CurrentItemIndex -= 1;
                            }
                        }
                    }
                }
            }
            else
            {
                // A move without the left button pressed ends any drag. This covers a button
                // released outside the control, where MouseUp never arrives.
                mDragging = false;

                //---Set the cursor back to the Grab cursor----
                ZapScroller favoriteNodes = Utilities.FindChildByTypeAndName<ZapScroller>(App.MainWindow, "ZCFavoriteNodes");

                //----If there more than one node to display then use the Grab cursor----
                if (favoriteNodes.ItemCount > 1)
                {
                    ZCFavoriteNodes.Cursor = mGrabCursor;
                }
                else
                {
                    ZCFavoriteNodes.Cursor = Cursors.Arrow;
                }
            }
        }

        private void OnOfflineFavoritesChanged(object sender, RoutedEventArgs e)
        {
            App.HomeViewModel.ApplyFilter("IncludeOfflineFavorites", CB_FavoriteOfflineFavorites.IsChecked == true);
        }

        private void OnNodeDoubleClick(object sender, MouseButtonEventArgs e)
        {
            App.HomeViewModel.OpenFolder((Node)((FrameworkElement)sender).DataContext);
        }

        private void OnBackButtonClicked(object sender, RoutedEventArgs e)
        {
            App.HomeViewModel.LeaveFolder(true);
        }

        private void OnBackButtonDrop(object sender, DragEventArgs e)
        {
            // Only DeviceNode payloads are handled; any other dropped data is ignored.
            if (e.Data.GetDataPresent(typeof(DeviceNode)))
            {
                DeviceNode tempNode = e.Data.GetData(typeof(DeviceNode)) as DeviceNode;

                // Holding Ctrl copies the device and leaves the original favorite in place;
                // without Ctrl the device is moved.
                if (Utilities.IsCtrlKeyPressed(e.KeyStates)) //Copy
                {
                    //----Copy the device to the Favorite root folder----
                    App.Favorites.CopyFavoriteDeviceToFavoriteRootFolder(tempNode);
                }
                else //Move
                {
                    // A move needs the id of the folder currently open as its source, so a folder
                    // other than id 0 must be open here.
                    Debug.Assert(App.HomeViewModel.CurrentFilters.CurrentlyOpenedFavoritesFolderId != 0);

                    //----Move the device to the Favorite root folder----
                    App.Favorites.MoveFavoriteDeviceToFavoriteRootFolder(tempNode, App.HomeViewModel.CurrentFilters.CurrentlyOpenedFavoritesFolderId);
                }
            }
        }
    }
}
