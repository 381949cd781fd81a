namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Sub-category under audio category
    /// </summary>
    public enum AudioSubCategory : int
    {
        /// <summary>
        /// Tuner
        /// </summary>
        Tuner = 1, 

        /// <summary>
        /// Speakers
        /// </summary>
        Speakers, 
        
        /// <summary>
        /// Portable Music Player
        /// </summary>
        PortableMusicPlayer, 

        /// <summary>
        /// Headset
        /// </summary>
        Headset, 
        
        /// <summary>
        /// Headphones
        /// </summary>
        Headphones, 
        
        /// <summary>
        /// Microphone
        /// </summary>
        Microphone
    }
}
