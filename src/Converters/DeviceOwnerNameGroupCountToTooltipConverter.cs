/*
 * Two WPF value converters for display text. One turns a device count into a tooltip phrase that
 * is singular only for exactly one device, and the other shows "No owner" in place of a missing
 * owner name. Neither converts back: both ConvertBack methods return null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Converters
{
    public class DeviceOwnerNameGroupCountToTooltipConverter  : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The unboxing cast needs a boxed int; any other non-null type throws
                // InvalidCastException.
                int count = (int)value;
                // Only 1 gives "1 device."; 0 gives "0 devices." and 5 gives "5 devices.".
                if (count != 1)
                {
                    return string.Format("{0} devices.", count);
                }
                else
                {
                    return string.Format("{0} device.", count);
                }                
            }
            else
            {
                // A null count throws instead of yielding a fallback tooltip.
                throw new NotSupportedException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion        
    }

    public class NullableDeviceOwnerNameToStringConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "No owner";
            }
            // A non-null name is passed through unchanged, not converted to a string.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion        
    }
}
