/*
 * Plain data holder pairing a Node with a group name string, with no behavior of its own.
 */
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    public class RenameGroupDialogViewModel
    {
        public Node TheNode { get; set; }
        public string GroupName { get; set; }
    }
}
