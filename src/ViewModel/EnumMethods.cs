/*
 * Turns authentication-mode and encryption-algorithm enum values from MiniDashboardLib into
 * display text by looking up string resources in the running WPF application, so the wording lives
 * in resource dictionaries rather than in code. Both extension methods follow one pattern: each
 * known value maps to its own resource key, and anything else falls back to an "unknown" key.
 */
using MiniDashboardLib;
using System.Windows;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    static class EnumMethods
    {
        /// <summary>
        /// Application.Current must be non-null, so this works only inside a running WPF
        /// application. FindResource throws if no dictionary in scope holds the key, and the cast
        /// throws if that resource is not a string. IntelAuthMode_UnknownAuth and every unlisted
        /// value resolve to the same key, so such a value shows as unknown instead of failing.
        /// </summary>
        public static string GetName(this Enum_IntelAuthMode authMode)
        {
            switch(authMode)
            {
                case Enum_IntelAuthMode.IntelAuthMode_Open:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_AuthModeOpen");
                case Enum_IntelAuthMode.IntelAuthMode_Shared:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_AuthModeShared");
                case Enum_IntelAuthMode.IntelAuthMode_Wpa:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_AuthModeWPA");
                case Enum_IntelAuthMode.IntelAuthMode_Wpa_Psk:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_AuthModeWPAPSK");
                case Enum_IntelAuthMode.IntelAuthMode_Rsn:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_AuthModeRSN");
                case Enum_IntelAuthMode.IntelAuthMode_Rsn_Psk:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_AuthModeRSNPSK");
                case Enum_IntelAuthMode.IntelAuthMode_UnknownAuth:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_AuthModeUnknown");
                case Enum_IntelAuthMode.IntelAuthMode_Ccx:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_AuthModeCCX");
                default:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_AuthModeUnknown");
            }
        }

        /// <summary>
        /// Follows the same lookup rules as the authentication overload. IntelAlgorithm_UnknownAlg
        /// and any unlisted value share the unknown-encryption key, so adding a new algorithm value
        /// to the enum without a case here makes it display as unknown.
        /// </summary>
        public static string GetName(this Enum_IntelAlgorithm algorithm)
        {
            switch (algorithm)
            {
                case Enum_IntelAlgorithm.IntelAlgorithm_NoWep:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_EncryptionNone");
                case Enum_IntelAlgorithm.IntelAlgorithm_Wep40bit:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_EncryptionWEP40");
                case Enum_IntelAlgorithm.IntelAlgorithm_Wep104bit:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_EncryptionWEP104");
                case Enum_IntelAlgorithm.IntelAlgorithm_UnknownAlg:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_EncryptionUnknown");
                case Enum_IntelAlgorithm.IntelAlgorithm_Ckip40bit:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_EncryptionCKIP40");
                case Enum_IntelAlgorithm.IntelAlgorithm_Ckip104bit:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_EncryptionCKIP104");
                case Enum_IntelAlgorithm.IntelAlgorithm_Ccmp:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_EncryptionCCMP");
                case Enum_IntelAlgorithm.IntelAlgorithm_Tkip:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_EncryptionTKIP");
                default:
                    return (string)Application.Current.FindResource("Dlg_AddLegacyDevice_EncryptionUnknown");
            }
        }
    }
}
