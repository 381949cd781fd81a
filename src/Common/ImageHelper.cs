/*
 * Builds relative icon paths under \Images\Icons from a device's category and subcategory and
 * loads them as BitmapImage objects. GetImage reads both numbers from the device's MiniDashDevice.
 * It sends categories in its accepted range through GetRootImageName, which turns the subcategory
 * into a name for the file. Any other category gets a single generic icon. GetCategoryImage builds
 * its path straight from a category name. The class keeps no state, so calls may come in any
 * order.
 */
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using System;
using System.Windows.Media.Imaging;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    /// <summary>
    /// Helper class that provides methods to load images based on the device category and sub category.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Returns image for the device.
        /// </summary>
        /// <param name="device">CCDevice instance.</param>
        /// <returns>BitmapImage of the device.</returns>
        public static BitmapImage GetImage(CCDevice device)
        {
            // These starting values stay in place when the device or its MiniDashDevice is null,
            // so a missing device still goes through the same range check below.
            DeviceCategory majorDeviceCategory = DeviceCategory.None;
            ushort minorDeviceCategory = 0;

            if (device != null && device.MiniDashDevice != null)
            {
                majorDeviceCategory = (DeviceCategory)device.MiniDashDevice.Category;
                minorDeviceCategory = (ushort)device.MiniDashDevice.Subcategory;
            }

            // Only category values 1 through 11 get an icon specific to their category. Any other
            // value, such as 12, falls to the fixed Other_Devices_Normal.png icon.
            if ((int)majorDeviceCategory > 0 && (int)majorDeviceCategory < 12)
            {
                string imageRootName = GetRootImageName(majorDeviceCategory, minorDeviceCategory);

                // The file name is the category's enum name, an underscore, the root name and
                // "_Normal.png". For example, Computer with subcategory 9 gives the root name "PC"
                // and so Computer_PC_Normal.png.
                return new BitmapImage(new Uri(String.Format(@"\Images\Icons\{0}_{1}_Normal.png", majorDeviceCategory.ToString(), imageRootName), UriKind.RelativeOrAbsolute));
            }
            else
            {
                return new BitmapImage(new Uri(@"\Images\Icons\Other_Devices_Normal.png", UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// Method that returns image for the category.
        /// </summary>
        /// <param name="cat">Category for which image needs to be rendered.</param>
        /// <returns>Image for that category.</returns>
        public static BitmapImage GetCategoryImage(DeviceCategory cat)
        {
            // The category gets no range check here. Whatever cat.ToString() returns, whether a
            // member name or a bare number, goes straight into the Categories file name.
            return new BitmapImage(new Uri(string.Format(@"\Images\Icons\Categories\Categories_{0}_Normal.png", cat.ToString()), UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Gives the name of the category's own subcategory enum member when the subcategory lies
        /// in that category's accepted range, and otherwise a fixed fallback member. For example,
        /// Phone with subcategory 0 or 6 falls outside 1..5 and returns "WindMobile". Subcategory
        /// 0, the value used for a missing device, always takes the fallback.
        /// </summary>
        private static string GetRootImageName(DeviceCategory majorDeviceCategory, ushort minorDeviceCategory)
        {
            switch (majorDeviceCategory)
            {
                case DeviceCategory.Computer:
                    if (minorDeviceCategory >= 1 && minorDeviceCategory <= 8)
                    {
                        return ((ComputerSubCategory)minorDeviceCategory).ToString();
                    }
                    else
                        return ComputerSubCategory.PC.ToString();
                case DeviceCategory.Phone:
                    if (minorDeviceCategory >= 1 && minorDeviceCategory <= 5)
                    {
                        return ((PhoneSubCategory)minorDeviceCategory).ToString();
                    }
                    else
                        return PhoneSubCategory.WindMobile.ToString();
                case DeviceCategory.Print:
                    if (minorDeviceCategory >= 1 && minorDeviceCategory <= 5)
                    {
                        return ((PrintSubCategory)minorDeviceCategory).ToString();
                    }
                    else
                        return PrintSubCategory.PrinterOrPrintServer.ToString();
                case DeviceCategory.Camera:
                    if (minorDeviceCategory >= 1 && minorDeviceCategory <= 4)
                    {
                        return ((CameraSubCategory)minorDeviceCategory).ToString();
                    }
                    else
                        return CameraSubCategory.DigitalStill.ToString();
                case DeviceCategory.Audio:
                    if (minorDeviceCategory >= 1 && minorDeviceCategory <= 6)
                    {
                        return ((AudioSubCategory)minorDeviceCategory).ToString();
                    }
                    else
                        return AudioSubCategory.Tuner.ToString();
                case DeviceCategory.Display:
                    if (minorDeviceCategory >= 1 && minorDeviceCategory <= 4)
                    {
                        return ((DisplaySubCategory)minorDeviceCategory).ToString();
                    }
                    else
                        return DisplaySubCategory.Television.ToString();
                case DeviceCategory.Gaming:
                    if (minorDeviceCategory >= 1 && minorDeviceCategory <= 5)
                    {
                        return ((GamingSubCategory)minorDeviceCategory).ToString();
                    }
                    else
                        return GamingSubCategory.Xbox.ToString();
                case DeviceCategory.Input:
                    if (minorDeviceCategory >= 1 && minorDeviceCategory <= 9)
                    {
                        return ((InputSubCategory)minorDeviceCategory).ToString();
                    }
                    else
                        return InputSubCategory.Keyboard.ToString();
                case DeviceCategory.Multimedia:
                    if (minorDeviceCategory >= 1 && minorDeviceCategory <= 6)
                    {
                        return ((MultimediaSubCategory)minorDeviceCategory).ToString();
                    }
                    else
                        return MultimediaSubCategory.DAR.ToString();
                case DeviceCategory.Network:
                    if (minorDeviceCategory >= 1 && minorDeviceCategory <= 4)
                    {
                        return ((NetworkSubCategory)minorDeviceCategory).ToString();
                    }
                    else
                        return NetworkSubCategory.AccessPoint.ToString();
                case DeviceCategory.Storage:
                    // Storage accepts only subcategory 1. Every other value, including 0, returns
                    // "NAS".
                    if (minorDeviceCategory >= 1 && minorDeviceCategory <= 1)
                    {
                        return ((StorageSubCategory)minorDeviceCategory).ToString();
                    }
                    else
                        return StorageSubCategory.NAS.ToString();
                // Categories that pass the 1..11 check but have no case above get "Other". That
                // gives a path such as {Category}_Other_Normal.png, not the generic Other_Devices
                // icon.
                default:
                    return "Other";
            }
        }
    }
}
