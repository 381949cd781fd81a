namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Define button types, which used to custom dialog buttons
    /// </summary>
    public enum DialogButtonType
    {
        /// <summary>
        /// special type
        /// </summary>
        NONE,
        
        /// <summary>
        /// Save button
        /// </summary>
        Save,

        /// <summary>
        /// OK button
        /// </summary>
        Ok,

        /// <summary>
        /// Cancel button
        /// </summary>
        Cancel,

        /// <summary>
        /// Block button
        /// </summary>
        Block,

        /// <summary>
        /// Close button
        /// </summary>
        Close,

        /// <summary>
        /// Delete button
        /// </summary>
        Delete,

        /// <summary>
        /// Receive Files button
        /// </summary>
        ReceiveFiles,

        /// <summary>
        /// Start Chat button
        /// </summary>
        StartChat,

        /// <summary>
        /// Establish Connection button
        /// </summary>
        EstablishConnection,

        /// <summary>
        /// Decline button
        /// </summary>
        Decline,

        /// <summary>
        /// Add button
        /// </summary>
        Add,

        /// <summary>
        /// Accept button
        /// </summary>
        Accept
    }
}
