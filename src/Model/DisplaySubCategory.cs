namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Display sub-category
    /// </summary>
    public enum DisplaySubCategory : int
    {
        /// <summary>
        /// Television
        /// </summary>
        Television = 1, 

        /// <summary>
        /// Picture Frame
        /// </summary>
        PictureFrame,
        
        /// <summary>
        /// Projector
        /// </summary>
        Projector, 
        
        /// <summary>
        /// Monitor
        /// </summary>
        Monitor
    }
}
