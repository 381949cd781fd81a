/*
 * Carries a node, a name string, a radio button label and a Visibility as plain auto-properties;
 * setting them raises no change notification.
 */
using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    public class SetComputerNameDialogViewModel
    {
        public Node TheNode { get; set; }
        public string ComputerName { get; set; }

        public string OriginalNameRadioButtonText { get; set; }
        public Visibility RadioButtonVisibility { get; set; }
    }
}
