/*
 * Empty view model whose constructor does nothing; it holds no state.
 */
#region

using System.Windows;
using System.Windows.Controls;

#endregion

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class AddLegacyDevicePushButtonViewModel
    {
        public AddLegacyDevicePushButtonViewModel()
        {
           
        }
    }
}
