/*
 * Holds what a download-folder dialog binds to: a tip flag, centred alignment, a width of 370 and
 * the folder.
 */
using System.Windows;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    public class SetDownloadFolderDialogViewModel
    {
        public SetDownloadFolderDialogViewModel()
        {
            ShowTip = true;
            HorizAlignment = HorizontalAlignment.Center;
            DesiredWidth = 370;

            // The folder is read from App.DB only when the view model is constructed.
            DownloadFolder = App.DB.DownloadFolder;

        }

        public string DownloadFolder { get; set;}
        public bool ShowTip { get; set; }
        public HorizontalAlignment HorizAlignment { get; set; }
        public int DesiredWidth { get; set; }
    }
}
