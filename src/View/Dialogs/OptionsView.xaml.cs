/*
 * Loads the current settings from App.PanLibrary, App.DB and new page view models into the Options
 * window, and writes them back only in OnOkClicked. The constructor snapshots the hotspot name and
 * key so OK can tell whether the bound view model was edited. OK checks the computer name and the
 * download folder first, and leaves the window open on the first failure. Only after both checks
 * pass does it write the startup, favorites, name, folder, hotspot, ICS and sync settings, and
 * then close.
 */
using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// The Options window: the Application, Downloads, Hotspot and Sync pages. OK saves every
    /// page; Cancel and the close box keep nothing.
    /// </summary>
    public partial class OptionsView : Window
    {
        /// <summary>
        /// The page view models are kept so OK can read the values the pages edited.
        /// </summary>
        private readonly SetComputerNameDialogViewModel computerName;
        private readonly SetDownloadFolderDialogViewModel downloadFolder;
        private readonly HotspotSecuritySettingsViewModel hotspot;
        private readonly SyncGlobalOptionsViewModel syncOptions;
        /// <summary>
        /// Hotspot name and key as loaded; OK compares them with the view model's current values to
        /// detect an edit.
        /// </summary>
        private readonly string hotspotName;
        private readonly string hotspotKey;

        /// <summary>
        /// Fills the pages with the current settings.
        /// </summary>
        public OptionsView()
        {
            InitializeComponent();

            RunAtStartupCheckBox.IsChecked = App.PanLibrary.RunThisApplicationAtStartup;
            FavoritesUponConnectionCheckBox.IsChecked = App.PanLibrary.FavoriteDevicesUponConnection;
            computerName = new SetComputerNameDialogViewModel
            {
                TheNode = App.DataStore.LocalDeviceNode,
                ComputerName = App.PanLibrary.AdvertisedName
            };
            ComputerNameContent.DataContext = computerName;

            downloadFolder = new SetDownloadFolderDialogViewModel();
            DownloadFolderContent.DataContext = downloadFolder;

            hotspot = new HotspotSecuritySettingsViewModel();
            hotspotName = hotspot.SSIDWithoutPrefix;
            hotspotKey = hotspot.SecondaryKey;
            HotspotTab.DataContext = hotspot;
            ICSCheckBox.IsChecked = App.PanLibrary.IsICSEnabled;

            syncOptions = new SyncGlobalOptionsViewModel();
            SyncTab.DataContext = syncOptions;
        }

        /// <summary>
        /// Saves the pages and closes, unless this PC's name or the download folder is not valid.
        /// A changed hotspot is saved only after the user agrees to the hotspot message.
        /// </summary>
        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            // On failure the Application tab is selected, so the field is in view when the error
            // box shows.
            if (!ComputerNameContent.IsBtn1Valid())
            {
                OptionsTabs.SelectedItem = ApplicationTab;
                ErrorView.ShowErrorMessage(this, "Type the name other devices see for this PC.");
                return;
            }
            // Unlike the name check, no message is shown here; only the Downloads tab is selected.
            if (!DownloadFolderContent.IsBtn1Valid())
            {
                OptionsTabs.SelectedItem = DownloadsTab;
                return;
            }

            App.PanLibrary.RunThisApplicationAtStartup = RunAtStartupCheckBox.IsChecked == true;
            App.PanLibrary.FavoriteDevicesUponConnection = FavoritesUponConnectionCheckBox.IsChecked == true;
            // The name is trimmed before it is compared, so " PC1 " against an advertised "PC1"
            // counts as no change and triggers no refresh.
            string name = computerName.ComputerName.Trim();
            if (name != App.PanLibrary.AdvertisedName)
            {
                App.PanLibrary.AdvertisedName = name;
                App.DataStore.LocalDevice.Refresh();
            }

            App.DB.DownloadFolder = downloadFolder.DownloadFolder;

            // The hotspot message appears only when the name or key differs from the snapshot.
            // Refusing it drops only the hotspot edit, and the other settings are still saved. If
            // that message was hidden earlier, Show returns true and the edit is saved without
            // asking.
            if ((hotspot.SSIDWithoutPrefix != hotspotName || hotspot.SecondaryKey != hotspotKey) &&
                MessageBoxView.Show(MessageBoxContentType.HotspotSettings))
            {
                hotspot.SaveBasicSettings(hotspot.SSIDWithoutPrefix, hotspot.SecondaryKey);
            }
            bool ics = ICSCheckBox.IsChecked == true;
            // ICS is written only on machines that support it and only when the check box differs
            // from the current state.
            if (hotspot.IsICSAvailableOnThisMachine && ics != App.PanLibrary.IsICSEnabled)
            {
                App.PanLibrary.IsICSEnabled = ics;
                // Reading IsICSEnabled back after setting it detects a failed switch-on; turning
                // ICS off is not checked.
                if (ics && !App.PanLibrary.IsICSEnabled)
                {
                    MessageBoxView.Show(MessageBoxContentType.CannotTurnICSOn);
                }
            }

            // Sync options are saved last, after every other page, and then the window closes.
            syncOptions.SaveChanges();
            Close();
        }
    }
}
