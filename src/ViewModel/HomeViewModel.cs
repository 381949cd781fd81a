/*
 * Keeps the main window's device lists and messages in step with the data store, the favourites
 * and the radio. Refresh does the work: the constructor calls it once, the data store, favourites,
 * radio and scan events call it again, and so does each filter change through ApplyFilter or
 * LeaveFolder. It takes the available in-range devices, applies the search string, and lays them
 * out into NearbyNodes by the category folder state. It builds FavoriteNodes from the open
 * favourites group, with placeholders for offline favourites. It then picks each tab's info
 * message and hands a device list to SyncViewModel. The rest flashes the taskbar button through
 * FlashWindowEx and toggles MyWiFi.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// The main window's view model: the Nearby and Favourites nodes under the current filters,
    /// the info message each tab shows, the scan state, and the Sync tab's view model.
    /// </summary>
    public class HomeViewModel : ViewModelBase
    {
        /// <summary>
        /// Mirrors the Win32 FLASHWINFO struct; sequential layout keeps the field order the native
        /// call expects, and Flash must set cbSize to the marshalled size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        [DllImport("user32.dll")]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        private const uint FLASHW_STOP = 0;
        /// <summary>
        /// FLASHW_ALL (3, caption and tray) combined with FLASHW_TIMERNOFG (12) keeps flashing
        /// until the window comes to the foreground.
        /// </summary>
        private const uint FLASHW_ALL_TIMERNOFG = 3 | 12;

        /// <summary>
        /// Starts as not started, so IsScanning is false until the first scan status event.
        /// </summary>
        private ScanStatus scanStatus = ScanStatus.ScanNotStarted;

        /// <summary>
        /// Creates the view model over App's data store, device library and favourites.
        /// </summary>
        public HomeViewModel()
        {
            CurrentFilters = new CurrentFilters();
            NearbyNodes = new ObservableCollection<Node>();
            FavoriteNodes = new ObservableCollection<Node>();
            LocalDevice = (DeviceNode)App.DataStore.LocalDeviceNode;
            // Both collections and SyncViewModel must exist before the Refresh call at the end of
            // the constructor, because Refresh clears the collections and calls
            // SyncViewModel.RefreshDevices.
            SyncViewModel = new SyncViewModel(this, App.SyncManager);

            // The command parameter must be an object array: element 0 is a FilterType name,
            // element 1 the value; any other shape throws on the casts.
            ApplyFilterCommand = new RelayCommand(p => ApplyFilter((string)((object[])p)[0], ((object[])p)[1]));
            RefreshCommand = new RelayCommand(p => App.PanLibrary.StartScan());
            ToggleMyWiFiCommand = new RelayCommand(p => ToggleMyWiFi());

            // These three handlers call Refresh directly on whatever thread raises the event,
            // while the scan status handler below goes through the dispatcher.
            App.DataStore.DeviceListChangedEvent += (s, e) => Refresh();
            App.Favorites.FavoriteInfoChanged += (reason, node) => Refresh();
            App.PanLibrary.RadioStatusChangedEvent += Refresh;
            // The new status is stored before Refresh so that GetNearbyInfoMsg sees the current
            // IsScanning.
            App.PanLibrary.ScanStatusChangedEvent += status => Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ScanStatus = status;
                Refresh();
            }));
            Refresh();
        }

        #region Properties

        public CurrentFilters CurrentFilters { get; private set; }

        /// <summary>Gets the nodes of the Nearby tab: devices, or category folders.</summary>
        public ObservableCollection<Node> NearbyNodes { get; private set; }

        /// <summary>Gets the nodes of the Favourites tab: favourite devices and folders.</summary>
        public ObservableCollection<Node> FavoriteNodes { get; private set; }

        /// <summary>Gets this PC's node.</summary>
        public DeviceNode LocalDevice { get; private set; }

        public SyncViewModel SyncViewModel { get; private set; }

        /// <summary>Gets the message the Nearby and What-can-I-do-now tabs show.</summary>
        public InfoMsgEnum NearbyInfoMsg { get; private set; }

        /// <summary>Gets the message the Favourites tab shows.</summary>
        public InfoMsgEnum FavoritesInfoMsg { get; private set; }

        /// <summary>Gets the state of the scan, for the scan spinner.</summary>
        public ScanStatus ScanStatus
        {
            get { return scanStatus; }
            private set
            {
                scanStatus = value;
                OnPropertyChanged("ScanStatus");
                // IsScanning is derived from scanStatus, so its bindings are told here too.
                OnPropertyChanged("IsScanning");
            }
        }

        /// <summary>Gets whether a scan runs.</summary>
        public bool IsScanning
        {
            get { return scanStatus == ScanStatus.ScanStarted; }
        }

        /// <summary>Gets whether a category folder is open on the Nearby tab.</summary>
        public bool IsCategoryFolderOpen
        {
            get { return CurrentFilters.CurrentlyOpenedCategoryFolder != DeviceCategory.None; }
        }

        /// <summary>Gets whether a group is open on the Favourites tab.</summary>
        public bool IsFavoritesFolderOpen
        {
            // Ids at or below the root id count as the root, matching the clamp in Refresh.
            get { return CurrentFilters.CurrentlyOpenedFavoritesFolderId > FavoritesManager.RootFolderId; }
        }

        public ICommand ApplyFilterCommand { get; private set; }
        public ICommand RefreshCommand { get; private set; }
        public ICommand ToggleMyWiFiCommand { get; private set; }

        #endregion

        /// <summary>
        /// Sets one filter by its FilterType name and shows the nodes again.
        /// </summary>
        public void ApplyFilter(string filterName, object value)
        {
            // Enum.Parse throws for a name that is not a FilterType member, and each cast throws
            // if the value has another type; a parsed name not listed here changes nothing but
            // still refreshes.
            switch ((FilterType)Enum.Parse(typeof(FilterType), filterName))
            {
                case FilterType.GetCategoryFolders: CurrentFilters.GetCategoryFolders = (bool)value; break;
                case FilterType.CurrentlyOpenedCategoryFolder: CurrentFilters.CurrentlyOpenedCategoryFolder = (DeviceCategory)value; break;
                case FilterType.IncludeOfflineFavorites: CurrentFilters.IncludeOfflineFavorites = (bool)value; break;
                case FilterType.SearchString: CurrentFilters.SearchString = (string)value; break;
                case FilterType.Range: CurrentFilters.Range = (int)value; break;
                case FilterType.CurrentlyOpenedFavoritesFolderId: CurrentFilters.CurrentlyOpenedFavoritesFolderId = (int)value; break;
            }
            Refresh();
        }

        /// <summary>
        /// Opens a category or favourites folder.
        /// </summary>
        public void OpenFolder(Node node)
        {
            if (node is CategoryFolderNode)
            {
                ApplyFilter("CurrentlyOpenedCategoryFolder", ((CategoryFolderNode)node).CategoryFolderType);
            }
            else if (node is FavoriteFolderNode)
            {
                ApplyFilter("CurrentlyOpenedFavoritesFolderId", ((FavoriteFolderNode)node).FavoriteFolderID);
            }
        }

        /// <summary>
        /// Leaves the open favourites group, or the open category folder.
        /// </summary>
        public void LeaveFolder(bool favoritesFolder)
        {
            if (favoritesFolder)
            {
                // Sets the filter directly instead of going through ApplyFilter, then refreshes
                // the same way.
                CurrentFilters.CurrentlyOpenedFavoritesFolderId = CurrentFilters.DEFAULT_CurrentlyOpenedFavoritesFolderId;
            }
            else
            {
                CurrentFilters.CurrentlyOpenedCategoryFolder = CurrentFilters.DEFAULT_CurrentlyOpenedCategoryFolder;
            }
            Refresh();
        }

        /// <summary>
        /// Rebuilds both node lists and the messages from the data store and the favourites.
        /// </summary>
        public void Refresh()
        {
            // The search string is applied only after this, so nearby.Count counts in-range
            // devices before the search; GetNearbyInfoMsg uses that to tell "nothing matches" from
            // "nothing found".
            List<NodeViewModel> nearby = App.DataStore.AllDevices.Where(d => d.IsAvailable && InRange(d)).ToList();
            List<NodeViewModel> matching = nearby.Where(Matches).ToList();

            NearbyNodes.Clear();
            // An open category folder shows only its devices; otherwise either one folder per
            // category present or a flat device list.
            if (CurrentFilters.CurrentlyOpenedCategoryFolder != DeviceCategory.None)
            {
                foreach (NodeViewModel dvm in matching.Where(d => Category(d) == CurrentFilters.CurrentlyOpenedCategoryFolder))
                {
                    NearbyNodes.Add(new DeviceNode(dvm));
                }
            }
            else if (CurrentFilters.GetCategoryFolders)
            {
                // For example, three matching devices in two categories give two folder nodes,
                // ordered by the category enum value.
                foreach (DeviceCategory category in matching.Select(Category).Distinct().OrderBy(c => c))
                {
                    NearbyNodes.Add(new CategoryFolderNode(category));
                }
            }
            else
            {
                foreach (NodeViewModel dvm in matching)
                {
                    NearbyNodes.Add(new DeviceNode(dvm));
                }
            }

            FavoriteNodes.Clear();
            // Clamps an id below the root to the root.
            int folderId = Math.Max(CurrentFilters.CurrentlyOpenedFavoritesFolderId, FavoritesManager.RootFolderId);
            if (folderId == FavoritesManager.RootFolderId)
            {
                foreach (KeyValuePair<int, string> folder in App.Favorites.Folders)
                {
                    FavoriteNodes.Add(new FavoriteFolderNode(folder.Key, folder.Value));
                }
            }
            // Favourites are looked up only in nearby, so an available favourite that is out of
            // range counts as offline.
            List<string> favorites = App.Favorites.GetFavoriteDevices(folderId).ToList();
            int offline = 0;
            foreach (string uid in favorites)
            {
                NodeViewModel dvm = nearby.FirstOrDefault(d => d.Device.CCDeviceUID == uid);
                if (dvm == null)
                {
                    offline++;
                    if (!CurrentFilters.IncludeOfflineFavorites)
                    {
                        continue;
                    }
                    // The placeholder is built from stored names and marked unavailable, so it
                    // shows as an offline tile.
                    Device device = new Device { DeviceUID = uid, Name = App.Favorites.GetFavoriteDeviceName(uid) };
                    dvm = new NodeViewModel(new CCDevice(device, false)) { IsAvailable = false, CustomName = ((DataStore)App.DataStore).GetDeviceName(uid) };
                }
                // The search string filters offline placeholders as well.
                if (Matches(dvm))
                {
                    FavoriteNodes.Add(new DeviceNode(dvm));
                }
            }

            // The messages are computed after both lists are filled, since they test
            // NearbyNodes.Count and FavoriteNodes.Count.
            NearbyInfoMsg = GetNearbyInfoMsg(nearby.Count);
            FavoritesInfoMsg = GetFavoritesInfoMsg(folderId, favorites.Count, offline);
            // The message properties have plain setters, so their change notices are raised here.
            OnPropertyChanged("NearbyInfoMsg");
            OnPropertyChanged("FavoritesInfoMsg");
            OnPropertyChanged("IsCategoryFolderOpen");
            OnPropertyChanged("IsFavoritesFolderOpen");
            // The Sync tab gets the in-range available devices plus every unavailable device;
            // available devices out of range are left out.
            SyncViewModel.RefreshDevices(nearby.Concat(App.DataStore.AllDevices.Where(d => !d.IsAvailable)).Select(d => new DeviceNode(d)).ToList());
        }

        /// <summary>
        /// Makes the main window's taskbar button flash until the user comes to it.
        /// </summary>
        public void StartFlash()
        {
            Flash(FLASHW_ALL_TIMERNOFG);
        }

        /// <summary>
        /// Stops the taskbar flash a device notification started.
        /// </summary>
        public void StopFlash()
        {
            Flash(FLASHW_STOP);
        }

        private void Flash(uint flags)
        {
            // Before the main window exists there is no handle to flash, so nothing happens.
            if (App.HomeView == null)
            {
                return;
            }
            // uCount at its maximum keeps the flash going until stopped; dwTimeout stays 0, which
            // uses the default cursor blink rate.
            FLASHWINFO info = new FLASHWINFO { hwnd = new WindowInteropHelper(App.HomeView).Handle, dwFlags = flags, uCount = uint.MaxValue };
            // cbSize can only be set once the struct exists, since Marshal.SizeOf measures the
            // instance.
            info.cbSize = (uint)Marshal.SizeOf(info);
            FlashWindowEx(ref info);
        }

        private void ToggleMyWiFi()
        {
            // MyWiFi is toggled only when the adapter is present and the hardware radio switch is
            // on; otherwise the matching message box explains why.
            if (!App.PanLibrary.IsAdapterAvailable)
            {
                MessageBoxView.Show(MessageBoxContentType.CannotTurnWirelessOnBecauseAdapterIsNotEnabled);
            }
            else if (!App.PanLibrary.IsHardwareRadioEnabled)
            {
                MessageBoxView.Show(MessageBoxContentType.CannotTurnWirelessOnBecauseHWRadioSwitchIsOff);
            }
            else
            {
                App.PanLibrary.IsMyWiFiEnabled = !App.PanLibrary.IsMyWiFiEnabled;
            }
        }

        /// <summary>
        /// Checks run in priority order: a missing adapter wins even when nodes are listed;
        /// nearbyCount above zero with an empty list means the search or folder hid everything.
        /// </summary>
        private InfoMsgEnum GetNearbyInfoMsg(int nearbyCount)
        {
            if (!App.PanLibrary.IsAdapterAvailable)
            {
                return InfoMsgEnum.AdapterNotAvailableMsg;
            }
            if (!App.PanLibrary.IsHardwareRadioEnabled)
            {
                return InfoMsgEnum.HardwareRadioSwitchOffMsg;
            }
            if (NearbyNodes.Count > 0)
            {
                return InfoMsgEnum.None;
            }
            if (IsScanning)
            {
                return InfoMsgEnum.SearchingForNearbyDevicesMsg;
            }
            if (CurrentFilters.CurrentlyOpenedCategoryFolder != DeviceCategory.None)
            {
                return InfoMsgEnum.EmptyCategoryFolderMsg;
            }
            if (nearbyCount > 0)
            {
                return CurrentFilters.GetCategoryFolders ? InfoMsgEnum.NoCategorySearchCriteriaMsg : InfoMsgEnum.NoNearbySearchCriteriaMsg;
            }
            return App.PanLibrary.IsMyWiFiEnabled ? InfoMsgEnum.NoNearbyDetectedMsgWithRefreshMsg : InfoMsgEnum.NoNearbyDetectedMsgWithMyWiFiOnMsg;
        }

        private InfoMsgEnum GetFavoritesInfoMsg(int folderId, int favoriteCount, int offlineCount)
        {
            // A tip is shown when offline favourites exist but are hidden by the filter.
            bool offlineHidden = offlineCount > 0 && !CurrentFilters.IncludeOfflineFavorites;
            if (FavoriteNodes.Count > 0)
            {
                return InfoMsgEnum.None;
            }
            // Inside a group the message only says the group is empty, with the tip when offline
            // members are hidden.
            if (folderId != FavoritesManager.RootFolderId)
            {
                return offlineHidden ? InfoMsgEnum.EmptyFavoriteFolderMsgWithTip : InfoMsgEnum.EmptyFavoriteFolderMsg;
            }
            if (favoriteCount == 0)
            {
                return InfoMsgEnum.NoFavoritesDefinedMsg;
            }
            // For example, three favourites with one offline and a search set give the search
            // message; two favourites both offline fall through to the detected messages.
            if (!string.IsNullOrEmpty(CurrentFilters.SearchString) && favoriteCount > offlineCount)
            {
                return InfoMsgEnum.NoFavoritesSearchCriteriaMsg;
            }
            return offlineHidden ? InfoMsgEnum.NoFavoritesDetectedMsgWithTip : InfoMsgEnum.NoFavoritesDetectedMsg;
        }

        private bool Matches(NodeViewModel dvm)
        {
            // Case-insensitive substring match in the current culture; a null or empty search
            // matches every device.
            return string.IsNullOrEmpty(CurrentFilters.SearchString) ||
                   dvm.DisplayName.IndexOf(CurrentFilters.SearchString, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// A device is in range when its IPv4 address shares this PC's first Range bytes; a range
        /// of 4 or more takes every device.
        /// </summary>
        private bool InRange(NodeViewModel dvm)
        {
            string[] mine = (App.DataStore.LocalDevice.Device.MiniDashDevice.IPAddress ?? "").Split('.');
            string[] theirs = (dvm.Device.MiniDashDevice.IPAddress ?? "").Split('.');
            int bytes = Math.Min(CurrentFilters.Range, 4);
            return bytes >= 4 || (mine.Length == 4 && theirs.Length == 4 && mine.Take(bytes).SequenceEqual(theirs.Take(bytes)));
        }

        private static DeviceCategory Category(NodeViewModel dvm)
        {
            // Values from 1 up to Other map to their category; 0, negatives and larger values all
            // fall into Other.
            int category = dvm.Device.MiniDashDevice.Category;
            return category > 0 && category <= (int)DeviceCategory.Other ? (DeviceCategory)category : DeviceCategory.Other;
        }
    }
}
