/*
 * Lists the help topics that screens and dialogs can name, grouped by prefix into dashboard views,
 * error conditions and dialogs.
 */
namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    public enum HelpTopicsEnum
    {
        /// <summary>
        /// None is zero, so an unset field of this type means no topic; later members number upward
        /// in declaration order, so inserting one renumbers all that follow.
        /// </summary>
        None = 0,

        Default,
        Dashboard_Nearby,
        Dashboard_Favorite,
        Dashboard_WCIDN,

        Error_WirelessUnavailable,
        Error_HardwareRadioSwitchOff,
        Error_UnableToActiveICS,
        Error_UnableToConnectInvalidChannel,

        Dialog_FileTransfer,
        Dialog_Chat,
        Dialog_Options_Application,
        Dialog_Options_Downloads,
        Dialog_Options_Hotspot,
        Dialog_AddFolder,
        Dialog_RenameFolder,
        Dialog_DeleteFolder,
        Dialog_BlockDevice,
        Dialog_Invitation,
        Dialog_RenameDevice,
        Dialog_SetComputerName,
        Dialog_SetDownloadFolder,
        Dialog_PINDisplay,
        Dialog_PINEnter,
        Dialog_AddLegacyDeviceMethods,
        Dialog_AddLegacyDeviceManual,
        Dialog_AddLegacyDevicePin,
        Dialog_AddLegacyDevicePushButton
    }
}
