/*
 * Declares an empty view model with only a parameterless constructor.
 */
namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class AddLegacyDevicePinViewModel
    {
        public AddLegacyDevicePinViewModel()
        {
        }
    }
}
