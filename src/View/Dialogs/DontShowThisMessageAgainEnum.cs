using System.Linq;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Represents the various options that exist that allow the user to prevent a message from displaying again in a future session.
    /// </summary>
    public enum DontShowThisMessageAgainEnum
    {
        /// <summary>
        /// No guarantee about whether this message was shown.
        /// </summary>
        None,

        /// <summary>
        /// The HotSpot tutorial.
        /// </summary>
        HotSpot,

        /// <summary>
        /// The tutorial.
        /// </summary>
        Tutorial,
        
        /// <summary>
        /// Pan version out-dated alert
        /// </summary>
        PanVersionPrompt,

        /// <summary>
        /// The Internet Connection Sharing setting.
        /// </summary>
        ICS,
        
        /// <summary>
        /// The ICS with no Internet Connected Network available.
        /// </summary>
        ICSNoInternetConnectedNetwork
    }
}
