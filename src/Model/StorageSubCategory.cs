namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Sub-category under storage category
    /// </summary>
    public enum StorageSubCategory : int
    {
        /// <summary>
        /// NAS
        /// </summary>
        NAS = 1
    }
}
