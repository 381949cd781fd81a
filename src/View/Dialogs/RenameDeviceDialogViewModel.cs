/*
 * Plain auto-properties carrying a node, a name, a radio button label and its visibility, with no
 * change notification, so values should be set before binding.
 */
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel; 
using System.Windows;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    public class RenameDeviceDialogViewModel
    {
        public Node TheNode { get; set; }
        public string DeviceName { get; set; }

        public string OriginalNameRadioButtonText { get; set; }

        public Visibility RadioButtonVisibility { get; set; }
    }
}
