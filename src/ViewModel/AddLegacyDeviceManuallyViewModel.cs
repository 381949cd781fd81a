/*
 * Offers a read-only view of hotspot security settings by passing each getter straight through to
 * a HotspotSecuritySettingsViewModel that the constructor creates.
 */
using System.Windows;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class AddLegacyDeviceManuallyViewModel
    {
        /// <summary>
        /// Created once per instance and never replaced; nothing is cached here, so each get
        /// returns whatever this inner view model reports at that moment.
        /// </summary>
        private HotspotSecuritySettingsViewModel _hotspotSecuritySettingsViewModel;
        public AddLegacyDeviceManuallyViewModel()
        {
            _hotspotSecuritySettingsViewModel = new HotspotSecuritySettingsViewModel();
        }

        #region Public Members
        public string SSIDWithPrefix
        {
            get { return _hotspotSecuritySettingsViewModel.SSIDWithPrefix; }
        }

        public string SecondaryKey
        {
            get { return _hotspotSecuritySettingsViewModel.SecondaryKey; }
        }

        public string SecurityType
        {
            get { return _hotspotSecuritySettingsViewModel.SecurityType; }
        }

        public string Encryption
        {
            get { return _hotspotSecuritySettingsViewModel.Encryption; }
        }

        public string SecurityKeyType
        {
            get { return _hotspotSecuritySettingsViewModel.SecurityKeyType; }
        }
        #endregion
    }
}
