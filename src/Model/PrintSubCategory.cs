namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Sub-category under print category
    /// </summary>
    public enum PrintSubCategory : int
    {
        /// <summary>
        /// Printer / Print Server
        /// </summary>
        PrinterOrPrintServer = 1,

        /// <summary>
        /// Scanner
        /// </summary>
        Scanner, 

        /// <summary>
        /// Fax
        /// </summary>
        Fax, 

        /// <summary>
        /// Copier
        /// </summary>
        Copier, 
        
        /// <summary>
        /// All-in-one
        /// </summary>
        AllInOne
    }
}
