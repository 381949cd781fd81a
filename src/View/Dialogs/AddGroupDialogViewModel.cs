using System.Runtime.CompilerServices;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Holds no state; the constructor does nothing.
    /// </summary>
    public class AddGroupDialogViewModel
    {
        public AddGroupDialogViewModel()
        {
        }
    }
}
