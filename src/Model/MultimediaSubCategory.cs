namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Sub-category under Multimedia category
    /// </summary>
    public enum MultimediaSubCategory : int
    {
        /// <summary>
        /// DAR
        /// </summary>
        DAR = 1, 

        /// <summary>
        /// PVR
        /// </summary>
        PVR, 

        /// <summary>
        /// MCX
        /// </summary>
        MCX, 

        /// <summary>
        /// Set top box
        /// </summary>
        SetTopBox,
        
        /// <summary>
        /// Server
        /// </summary>
        Server, 
        
        /// <summary>
        /// Portable Video Player
        /// </summary>
        PortableVideoPlayer
    }
}
