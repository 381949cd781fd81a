using System;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Sub-category under Phone category
    /// </summary>
    public enum PhoneSubCategory : int
    {
        /// <summary>
        /// Wind Mobile
        /// </summary>
        WindMobile = 1,
        
        /// <summary>
        /// Single-mode
        /// </summary>
        SingleMode,

        /// <summary>
        /// Dual-mode
        /// </summary>
        DualMode,

        /// <summary>
        /// Smartphone Single-mode
        /// </summary>
        SmartphoneSingleMode,

        /// <summary>
        /// Smartphone Dual-mode
        /// </summary>
        SmartphoneDualMode
    }
}
