using System;
using System.Globalization;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    /// <summary>
    /// Writes a size in bytes for people to read.
    /// </summary>
    public static class FileSizeFormatter
    {
        private static readonly string[] Units = { "KB", "MB", "GB", "TB" };

        /// <summary>
        /// Below 1 KB the size is given in bytes; above, in the largest unit of 1024 that keeps
        /// it at least 1, with at most one decimal: 1536 gives "1.5 KB".
        /// </summary>
        public static string Format(long size)
        {
            if (size < 1024)
            {
                return String.Format(CultureInfo.CurrentCulture, "{0} bytes", size);
            }
            double value = size;
            int unit = -1;
            while (value >= 1024 && unit < Units.Length - 1)
            {
                value /= 1024;
                ++unit;
            }
            return String.Format(CultureInfo.CurrentCulture, "{0:0.#} {1}", value, Units[unit]);
        }
    }
}
