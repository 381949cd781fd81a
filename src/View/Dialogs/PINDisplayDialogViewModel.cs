/*
 * Carries a Node and a PIN string as plain settable properties that raise no change notifications.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    public class PINDisplayDialogViewModel
    {
        public Node TheNode { get; set; }
        public string PIN { get; set; }
    }
}
