using System.Runtime.CompilerServices;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Holds the name of the group to add; the constructor does nothing.
    /// </summary>
    public class AddGroupDialogViewModel
    {
        public AddGroupDialogViewModel()
        {
        }

        /// <summary>
        /// Gets or sets the name typed for the new group.
        /// </summary>
        public string GroupName { get; set; }
    }
}
