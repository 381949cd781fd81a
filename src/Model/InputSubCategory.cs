namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Input sub-category
    /// </summary>
    public enum InputSubCategory : int
    {
        /// <summary>
        /// Keyboard
        /// </summary>
        Keyboard = 1,
        
        /// <summary>
        /// Mouse
        /// </summary>
        Mouse, 

        /// <summary>
        /// Joystick
        /// </summary>
        Joystick, 
        
        /// <summary>
        /// Trackball
        /// </summary>
        Trackball, 
        
        /// <summary>
        /// Gaming Controller
        /// </summary>
        GamingController, 
        
        /// <summary>
        /// Remote
        /// </summary>
        Remote, 

        /// <summary>
        /// Touchscreen
        /// </summary>
        Touchscreen,
        
        /// <summary>
        /// Biometric Reader
        /// </summary>
        BiometricReader,
        
        /// <summary>
        /// Barcode Reader
        /// </summary>
        BarcodeReader
    }
}
