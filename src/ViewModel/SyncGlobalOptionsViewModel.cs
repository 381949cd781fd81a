/*
 * Holds editable copies of two user settings: Initialize reads them from Settings.Default, the two
 * properties take edits, and SaveChanges writes them back and persists them with Save.
 */
using Intel.Wireless.ComputeContinuum.Dashboard.Properties;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class SyncGlobalOptionsViewModel : ViewModelBase
    {
        public SyncGlobalOptionsViewModel()
        {
            Initialize();
        }

        /// <summary>
        /// Public so it can be called again to drop unsaved edits by reloading the stored values.
        /// </summary>
        public void Initialize()
        {
            Settings settings = Settings.Default;
            SkipSyncPreview = settings.SkipSyncPreview;
            ShowSyncProgressTab = settings.ShowSyncProgressTab;
        }

        public bool SkipSyncPreview { get; set; }
        public bool ShowSyncProgressTab { get; set; }

        public void SaveChanges()
        {
            Settings settings = Settings.Default;
            settings.SkipSyncPreview = SkipSyncPreview;
            settings.ShowSyncProgressTab = ShowSyncProgressTab;
            settings.Save();
        }
    }
}
