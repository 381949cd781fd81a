namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Defined categories under which the device can fall
    /// </summary>
    public enum DeviceCategory : int
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Computer
        /// </summary>
        Computer = 1, 

        /// <summary>
        /// Input
        /// </summary>
        Input, 
        
        /// <summary>
        /// Print
        /// </summary>
        Print, 
        
        /// <summary>
        /// Camera
        /// </summary>
        Camera,
        
        /// <summary>
        /// Storage
        /// </summary>
        Storage, 

        /// <summary>
        /// Network
        /// </summary>
        Network, 
        
        /// <summary>
        /// Display
        /// </summary>
        Display, 

        /// <summary>
        /// Multimedia
        /// </summary>
        Multimedia,
        
        /// <summary>
        /// Gaming
        /// </summary>
        Gaming, 

        /// <summary>
        /// Phone
        /// </summary>
        Phone, 
        
        /// <summary>
        /// Audio
        /// </summary>
        Audio, 
        
        /// <summary>
        /// Other
        /// </summary>
        Other
    }
}
