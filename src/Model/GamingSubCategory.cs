using System;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Sub-category under gaming category
    /// </summary>
    public enum GamingSubCategory : int
    {
        /// <summary>
        /// Xbox
        /// </summary>
        Xbox = 1,

        /// <summary>
        /// Xbox360
        /// </summary>
        Xbox360, 

        /// <summary>
        /// Playstation
        /// </summary>
        Playstation, 

        /// <summary>
        /// Console
        /// </summary>
        Console, 

        /// <summary>
        /// Device
        /// </summary>
        Device
    }
}
