/*
 * Tells whether a list node is a device, a favorites folder or a category folder.
 */
using Intel.Wireless.ComputeContinuum.Dashboard.Service;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    #region enums
    
    public enum NodeType
    {
        Device,
        FavoriteFolder,
        CategoryFolder
    }

    #endregion


}
