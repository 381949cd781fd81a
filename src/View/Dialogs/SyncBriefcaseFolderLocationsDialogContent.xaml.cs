/*
 * Lets the user pick a local folder for each briefcase item in a sync negotiation. Clicking an
 * item's hyperlink opens a folder browser, and on OK the chosen folder goes to that item's
 * SyncBriefcaseItemNegotiateViewModel.LocalPath, whose setter builds the final path. Its
 * IDialogContents answers keep every button valid and enabled.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using Intel.Wireless.ComputeContinuum.Dashboard.View;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;


namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Interaction logic for SyncBriefcaseFolderLocationsDialogContent.xaml
    /// </summary>
    public partial class SyncBriefcaseFolderLocationsDialogContent : DockPanel, IDialogContents
    {
        /// <summary>
        /// One folder browser is shared by every item edit and is created before
        /// InitializeComponent. It keeps SelectedPath between shows, so each browse opens on the
        /// last folder chosen.
        /// </summary>
        System.Windows.Forms.FolderBrowserDialog fbd;

        public SyncBriefcaseFolderLocationsDialogContent()
        {
            fbd = new System.Windows.Forms.FolderBrowserDialog();
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Default;
        }

        #region IDialogContents Members

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        public bool IsBtn1Valid()
        {
            return true;
        }

        public bool IsBtn2Valid()
        {
            return true;
        }

        public bool IsBtn3Valid()
        {
            return true;
        }

        public bool DisableBtn1AtLaunch()
        {
            return false;
        }

        #endregion

        private void HandleItemEdit(object sender, RoutedEventArgs args)
        {
            Hyperlink link = args.Source as Hyperlink;
            SyncBriefcaseItemNegotiateViewModel item = link.DataContext as SyncBriefcaseItemNegotiateViewModel;
            // Only OK assigns a path; cancelling leaves the item's LocalPath as it was.
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                item.LocalPath = fbd.SelectedPath;
            }

        }
    }
}
