/*
 * Derives from the framework's observable collection without adding behavior; its only constructor
 * calls the base one.
 */
namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    public class CustomObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
        public CustomObservableCollection()
            : base()
        {
        }
    }
}
