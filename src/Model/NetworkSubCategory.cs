namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Network category
    /// </summary>
    public enum NetworkSubCategory : int
    {
        /// <summary>
        /// Access Point
        /// </summary>
        AccessPoint = 1,
        
        /// <summary>
        /// Router
        /// </summary>
        Router, 

        /// <summary>
        /// Switch
        /// </summary>
        Switch, 
        
        /// <summary>
        /// Gateway
        /// </summary>
        Gateway
    }
}
