using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    /// <summary>
    /// Opens the help page of a topic, in the user's language where one is installed.
    /// </summary>
    public static class DashboardHelp
    {
        /// <summary>
        /// The help file, looked up per language by Utilities.FindResourceFileUsingFallback.
        /// </summary>
        private const string HelpFileName = "CCDashHelp.htm";

        /// <summary>
        /// Opens the help page at the topic's section; does nothing when no help file is installed.
        /// </summary>
        public static void LaunchHelp(HelpTopicsEnum topic)
        {
            string path = Utilities.FindResourceFileUsingFallback(HelpFileName);
            if (path != null)
            {
                Process.Start(new Uri(path).AbsoluteUri + "#" + topic);
            }
        }

        /// <summary>
        /// Handles the Help command (F1) of the windows that show help for their topic.
        /// </summary>
        public static void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LaunchHelp(e.Parameter is HelpTopicsEnum ? (HelpTopicsEnum)e.Parameter : HelpTopicsEnum.Default);
        }

        /// <summary>
        /// Help can always be shown.
        /// </summary>
        public static void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
