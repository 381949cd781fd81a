namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Sub-category under Camera category
    /// </summary>
    public enum CameraSubCategory : int
    {
        /// <summary>
        /// Digital Still
        /// </summary>
        DigitalStill = 1,

        /// <summary>
        /// Video
        /// </summary>
        Video, 

        /// <summary>
        /// Web
        /// </summary>
        Web, 

        /// <summary>
        /// Security
        /// </summary>
        Security
    }
}
