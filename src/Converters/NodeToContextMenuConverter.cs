namespace Intel.Wireless.ComputeContinuum.Dashboard.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
    using System.Windows.Resources;

    /// <summary>
    /// This class is to convert a device node type to corresponding context menu type
    /// </summary>
    public class NodeToContextMenuConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// To convert a node type to visibility
        /// </summary>
        /// <param name="value">Node type</param>
        /// <param name="targetType">Not Used</param>
        /// <param name="parameter">A context menu parameter passed in</param>
        /// <param name="culture">Not Used</param>
        /// <returns>Visible if the context menu matches the node, otherwise Collapsed</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The direct cast throws InvalidCastException if the binding supplies anything other
            // than a Node; a null value passes through and is caught below.
            Node node = (Node)value;
            string menuParam = parameter as string;
            
            // A missing or empty parameter can match no menu, so every menu stays hidden rather
            // than guessing.
            if (node == null || (menuParam == null || 0 == menuParam.Length))
            {
                return Visibility.Collapsed;
            }

            switch (node.NodeType)
            {
                case NodeType.Device:
                    // Device nodes are cast to DeviceNode here, so a node reporting
                    // NodeType.Device must be a DeviceNode instance or the cast throws.
                    DeviceNode tempNode = (DeviceNode)node;
                    // IsMe splits the two device menus: only the local machine gets
                    // LocalDeviceMenu, every other device gets DeviceMenu, so exactly one of them
                    // is ever visible.
                    if ((menuParam == "DeviceMenu") && !(tempNode.Device.IsMe))
                    {
                        return Visibility.Visible;
                    }
                    else if ((menuParam == "LocalDeviceMenu") && tempNode.Device.IsMe)
                    {
                        return Visibility.Visible;
                    }

                    return Visibility.Collapsed;
                case NodeType.CategoryFolder:
                    if (menuParam == "CategoryFolderMenu")
                    {
                        return Visibility.Visible;
                    }

                    return Visibility.Collapsed;
                case NodeType.FavoriteFolder:
                    if (menuParam == "FavoriteFolderMenu")
                    {
                        return Visibility.Visible;
                    }

                    return Visibility.Collapsed;
            }

            // Node types without a menu, and any new NodeType values, show no context menu.
            return Visibility.Collapsed;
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
            // Returning null is acceptable only because bindings using this converter are one-way.
            return null;
        }
        #endregion
    }
}
