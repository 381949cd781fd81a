namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// All available emoticon categories
    /// </summary>
    public enum EmoticonCategory : int
    {
        /// <summary>
        /// Nothing - no emoticon
        /// </summary>
        Nothing = 0,
        
        /// <summary>
        /// Smiley Face
        /// </summary>
        SmileyFace = 1, 

        /// <summary>
        /// Frowny Face
        /// </summary>
        FrownyFace = 2, 

        /// <summary>
        /// Winky Face
        /// </summary>
        WinkyFace = 3, 

        /// <summary>
        /// Laughing Face
        /// </summary>
        LaughingFace = 4,
        
        /// <summary>
        /// Tongue Face
        /// </summary>
        TongueFace = 5,         
        
        /// <summary>
        /// Surpised Face
        /// </summary>
        SurpisedFace = 6, 
        
        /// <summary>
        /// Angry Face
        /// </summary>
        AngryFace = 7
    }
}
