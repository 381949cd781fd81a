using System.Linq;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Defines the possible types for Message Boxes
    /// </summary>
    public enum MessageBoxContentType
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        
        /// <summary>
        /// HotSpot Settings
        /// </summary>
        HotspotSettings,
        
        /// <summary>
        /// First time opening message box
        /// </summary>
        Welcome,
        
        /// <summary>
        /// Windows Wireless Networking is disabled
        /// </summary>
        CannotTurnWirelessOnBecauseAdapterIsNotEnabled,

        /// <summary>
        /// Wireless Adapter Radio Switch is off
        /// </summary>
        CannotTurnWirelessOnBecauseHWRadioSwitchIsOff,

        /// <summary>
        /// Cannot turn ICS on for an unspecified reason
        /// </summary>
        CannotTurnICSOn,

        /// <summary>
        /// Cannot turn ICS on because I was unable to capture the wireless adapter
        /// </summary>
        CannotTurnICSOnBecauseGetPanAdapterFailed,

        /// <summary>
        /// Cannot turn ICS on because this device is Not GO and not a STA
        /// </summary>
        CannotTurnICSOnBecauseNotGONotSTA,

        /// <summary>
        /// Cannot turn ICS on because no Network Connection exists that is able to supply ICS with an Internet connection
        /// </summary>
        CannotTurnICSOnBecauseGetInternetConnectionFailed,

        /// <summary>
        /// Cannot turn ICS on because I cannot determine whether it is already enabled
        /// </summary>
        CannotTurnICSOnBecauseGetICSEEnableStateFailed,

        /// <summary>
        /// Cannot turn ICS on because an unspecified error occurreed when I set it to the enabled state
        /// </summary>
        CannotTurnICSOnBecauseSetEnableDisableISCFailed,

        /// <summary>
        /// ENTERPRISE -> Cannot turn ICS on because an the configuration I am trying to apply does not specify a valid physical connection
        /// </summary>
        CannotTurnICSOnBecauseSetEnableDisableISCFailedInvalidParam,

        /// <summary>
        /// Cannot turn ICS on because there is no Internet Connected Network available.
        /// </summary>
        CannotTurnICSOnBecauseNoInternetConnectedNetworkAvailable,

        /// <summary>
        /// Invalid Channel prevented this operation from connecting
        /// </summary>
        CannotConnectInvalidChannel,

        /// <summary>
        /// No Common Channel prevented this operation from connecting
        /// </summary>
        CannotConnectNoCommonChannel,

        /// <summary>
        /// Pan version missing or out-dated.
        /// Message box will prompt to upgrade
        /// </summary>
        PanVersionMissingOrOutOfDate,
    }
}
