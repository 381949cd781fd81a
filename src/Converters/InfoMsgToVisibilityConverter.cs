namespace Intel.Wireless.ComputeContinuum.Dashboard.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Shows a message panel only while the view model's current info message is the one the
    /// panel stands for.
    /// </summary>
    public class InfoMsgToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Visible when the bound InfoMsgEnum value has the name given as the parameter.
        /// </summary>
        /// <param name="value">The current InfoMsgEnum value</param>
        /// <param name="targetType">Not Used</param>
        /// <param name="parameter">The name of the message the panel shows</param>
        /// <param name="culture">Not Used</param>
        /// <returns>Visible or Collapsed</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != null && value.ToString() == parameter as string ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bindings using this converter are one-way.
            return null;
        }
        #endregion
    }
}
