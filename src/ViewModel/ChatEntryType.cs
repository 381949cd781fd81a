namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// Represents the type of a particular chat entry.
    /// </summary>
    public enum ChatEntryType
    {
        /// <summary>
        /// Local device.
        /// </summary>
        Local,

        /// <summary>
        /// Remote device.
        /// </summary>
        Remote,

        /// <summary>
        /// System devices (e.g. Service ended).
        /// </summary>
        System,
    }
}
