namespace Intel.Wireless.ComputeContinuum.Dashboard.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// This class is to convert a folder's index to corresponding direction type.
    /// </summary>
    public class IndexToDirectionImageConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// To convert a folder's index to its direction image
        /// </summary>
        /// <param name="value">Node index</param>
        /// <param name="targetType">Not Used</param>
        /// <param name="parameter">Not Used</param>
        /// <param name="culture">Not Used</param>
        /// <returns>The direction image, or null if no index is given</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BitmapImage decoder = null;

            if (value != null)
            {
                // The unboxing cast requires a boxed int; a bound enum, long or string throws
                // InvalidCastException instead of falling to the default case.
                switch ((int)value)
                {
                    // Index 0 shows the two-way arrow, 1 the right arrow and 2 the left arrow.
                    case 0:
                        decoder = new BitmapImage(new Uri(@"/CCDash;component/Images/Icons/Transfer_BiDirectional.png", UriKind.Relative));
                        break;
                    case 1:
                        decoder = new BitmapImage(new Uri(@"/CCDash;component/Images/Icons/Transfer_Right.png", UriKind.Relative));
                        break;
                    case 2:
                        decoder = new BitmapImage(new Uri(@"/CCDash;component/Images/Icons/Transfer_Left.png", UriKind.Relative));
                        break;
                    // Any other index, such as -1 or 3, falls back to the two-way arrow rather
                    // than showing nothing.
                    default:
                        decoder = new BitmapImage(new Uri(@"/CCDash;component/Images/Icons/Transfer_BiDirectional.png", UriKind.Relative));
                        break;
                }
            }
            // Null is returned only when the bound value is null, leaving the image empty; a new
            // BitmapImage is created on every call.
            return decoder;
        }
        
        /// <summary>
        /// Not Used
        /// </summary>
        /// <param name="value">Not Used</param>
        /// <param name="targetType">Not Used</param>
        /// <param name="parameter">Not Used</param>
        /// <param name="culture">Not Used</param>
        /// <returns>Not Used</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
        
    }
}
