/*
 * Shows and edits the hotspot's name and secondary key. The constructor loads the stored hotspot
 * profile once, splits its SSID into a leading "DIRECT-xx-" prefix and the rest, and sets warning
 * visibilities and security labels. RemoveDirectPrefix records the prefix in _directPrefix as it
 * strips it. SaveBasicSettings then uses that stored prefix through AddDirectPrefix, so it relies
 * on the constructor having run first. The saved profile copies every other field from the loaded
 * one.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class HotspotSecuritySettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Matches "DIRECT-", any two characters, then "-", only at the start of the SSID.
        /// </summary>
        private static string DIRECT_PREFIX_PATTERN = "^DIRECT-..-";
        private static string DEFAULT_HOTSPOT_PASSWORD = "12345678";

        /// <summary>
        /// The profile read at construction; SaveBasicSettings copies its unchanged fields and
        /// never refreshes it.
        /// </summary>
        private Profile _profile;
        private string _ssidWithPrefix;
        private string _ssidWithoutPrefix;
        private string _secondaryKey;
        private string _directPrefix;
        private string _securityType;
        private string _securityKeyType;
        private string _encryption;

        private Visibility _emptyPasswordWarningVisibility;
        private Visibility _defaultPasswordWarningVisibility;

        public HotspotSecuritySettingsViewModel()
        {
            ReadBasicSettings();
        }

        private void ReadBasicSettings()
        {
            _profile = App.DataStore.GetHotSpotProfile();
            SSIDWithPrefix = _profile.SSID;
            SSIDWithoutPrefix = RemoveDirectPrefix(_profile.SSID);
            SecondaryKey = _profile.SecondaryKey;
            if(string.IsNullOrEmpty(SecondaryKey))
            {
                EmptyPasswordWarningVisibility = Visibility.Visible;
            }
            else
            {
                EmptyPasswordWarningVisibility = Visibility.Collapsed;
            }
            // Both warnings are worked out independently, so an empty key shows only the empty
            // warning and a key equal to the default constant shows only the default warning.
            if(SecondaryKey == DEFAULT_HOTSPOT_PASSWORD)
            {
                DefaultPasswordWarningVisibility = Visibility.Visible;
            }
            else
            {
                DefaultPasswordWarningVisibility = Visibility.Collapsed;
            }

            // SecurityKeyType is only assigned for the two PSK modes; for any other mode it stays
            // null.
            if (_profile.AuthMode == Enum_IntelAuthMode.IntelAuthMode_Wpa_Psk ||
                _profile.AuthMode == Enum_IntelAuthMode.IntelAuthMode_Rsn_Psk)
            {
                if (_profile.UserAlgorithm == Enum_IntelUserAlgorithm.IntelUserAlgorithm_Passphrase)
                {
                    SecurityKeyType = (string)Application.Current.FindResource("Dlg_AddLegacyDevice_SecurityKeyPassphrase");
                }
                else
                {
                    SecurityKeyType = (string)Application.Current.FindResource("Dlg_AddLegacyDevice_SecurityKeyHex");
                }
            }

            SecurityType = EnumMethods.GetName(_profile.AuthMode);
            Encryption = EnumMethods.GetName(_profile.Algorithm);
        }

        /// <summary>
        /// Returns an SSID that already starts with the pattern unchanged; otherwise prepends the
        /// prefix remembered by RemoveDirectPrefix, which is empty if the loaded SSID had none.
        /// </summary>
        private string AddDirectPrefix(string ssid)
        {
            if (String.IsNullOrEmpty(ssid))
            {
                return "";
            }

            if (Regex.IsMatch(ssid, DIRECT_PREFIX_PATTERN))
            {
                return ssid;
            }
            else
            {
                return _directPrefix + ssid;
            }
        }

        /// <summary>
        /// Gets the prefix by length difference: "DIRECT-ab-Home" becomes "Home", so the prefix is
        /// the first 14 - 4 = 10 characters, "DIRECT-ab-". With no match, the two lengths are equal
        /// and the prefix is "".
        /// </summary>
        private string RemoveDirectPrefix(string ssid)
        {
            // Empty or null input returns early and leaves _directPrefix as it was.
            if(String.IsNullOrEmpty(ssid))
            {
                return "";
            }

            var wSSIDWithoutDirectHeader = Regex.Replace(ssid, DIRECT_PREFIX_PATTERN, "", RegexOptions.IgnoreCase);
            // Sets the field directly, so no DirectPrefix change notification is raised here.
            _directPrefix = ssid.Substring(0, ssid.Length - wSSIDWithoutDirectHeader.Length);
            
            return wSSIDWithoutDirectHeader;
        }

        /// <summary>
        /// Only the SSID (with its prefix put back) and the secondary key change. The view-model's
        /// own properties and _profile are not updated after saving.
        /// </summary>
        public void SaveBasicSettings(string newSSID, string newSecondaryKey)
        {
            Profile wProfile = new Profile(AddDirectPrefix(newSSID), _profile.AuthMode,
                                           _profile.Algorithm, _profile.UserAlgorithm,
                                           _profile.KeyId, _profile.Psk,
                                           _profile.PskPassphrase, newSecondaryKey,
                                           _profile.Wep1);

            App.DataStore.SetHotSpotProfile(wProfile);
        }

        public string SSIDWithPrefix
        {
            get { return _ssidWithPrefix; }
            set { _ssidWithPrefix = value; OnPropertyChanged("SSIDWithPrefix"); }
        }

        public string SSIDWithoutPrefix
        {
            get { return _ssidWithoutPrefix; }
            set { _ssidWithoutPrefix = value; OnPropertyChanged("SSIDWithoutPrefix"); }
        }

        public string SecondaryKey
        {
            get { return _secondaryKey; }
            set { _secondaryKey = value; OnPropertyChanged("SecondaryKey"); }
        }

        public string SecurityType
        {
            get { return _securityType; }
            set { _securityType = value; OnPropertyChanged("SecurityType"); }
        }

        public string SecurityKeyType
        {
            get { return _securityKeyType; }
            set { _securityKeyType = value; OnPropertyChanged("SecurityKeyType"); }
        }

        public string Encryption
        {
            get { return _encryption; }
            set { _encryption = value; OnPropertyChanged("Encryption"); }
        }

        public Visibility EmptyPasswordWarningVisibility
        {
            get { return _emptyPasswordWarningVisibility; }
            set { _emptyPasswordWarningVisibility = value; OnPropertyChanged("EmptyPasswordWarningVisibility"); }
        }

        public Visibility DefaultPasswordWarningVisibility
        {
            get { return _defaultPasswordWarningVisibility; }
            set { _defaultPasswordWarningVisibility = value; OnPropertyChanged("DefaultPasswordWarningVisibility"); }
        }

        public string DirectPrefix
        {
            get { return _directPrefix; }
            set { _directPrefix = value;
                  OnPropertyChanged("DirectPrefix");
            }
        }
        
        /// <summary>
        /// Read live from App.PanLibrary on each get and never announced through OnPropertyChanged,
        /// so bindings see new values only when they re-read the property.
        /// </summary>
        public bool IsICSAvailableOnThisMachine
        {
            get { return App.PanLibrary.IsICSAvailableOnThisMachine; }
        }

        public bool IsHotspotEnabled
        {
            get { return App.PanLibrary.IsHotSpotEnabled;  }
        }
    }
}
