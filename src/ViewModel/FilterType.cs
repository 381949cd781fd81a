using System;
using System.Linq;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// Defines the set of filters this program supports. For example, 
    /// <code>FilterComboBox_SelectionChanged</code> will populate a 
    /// list view with the current set of applicable filters, as 
    /// quieried by <code>QueryFilters</code>
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Indicates that the list box contains just the category
        /// folders.
        /// </summary>
        GetCategoryFolders,
        /// <summary>
        /// Currently the selected category folder (i.e. if a user is currently browsing
        /// the printer category folder, then this list box should contain just the nearby
        /// device in the printer category.
        /// </summary>
        CurrentlyOpenedCategoryFolder,
        /// <summary>
        /// This will either include offline favorites or not.
        /// </summary>
        IncludeOfflineFavorites,
        /// <summary>
        /// The list box should contain all devices whose name
        /// contains the search string (or categories).
        /// </summary>
        SearchString,
        /// <summary>
        /// The list box should contain all devices in the Range provided, derived either from the prefixes for the object (IP) or type.
        /// </summary>
        Range,

        /// <summary>
        /// Filter used for when we are in the favorites folder, but we are looking inside a specific folder.
        /// </summary>
        CurrentlyOpenedFavoritesFolderId,
    }
}
