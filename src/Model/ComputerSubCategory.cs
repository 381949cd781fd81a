namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Sub-category under computer category
    /// </summary>
    public enum ComputerSubCategory : int
    {
        /// <summary>
        /// PC
        /// </summary>
        PC = 1,

        /// <summary>
        /// Server
        /// </summary>
        Server, 

        /// <summary>
        /// Media Center
        /// </summary>
        MediaCenter, 

        /// <summary>
        /// Ultra Mobile PC
        /// </summary>
        UltraMobilePC, 

        /// <summary>
        /// Notebook
        /// </summary>
        Notebook, 
        
        /// <summary>
        /// Desktop
        /// </summary>
        Desktop, 
        
        /// <summary>
        /// Mobile Internet Device
        /// </summary>
        MobileInternetDevice, 

        /// <summary>
        /// Netbook
        /// </summary>
        Netbook
    }
}
