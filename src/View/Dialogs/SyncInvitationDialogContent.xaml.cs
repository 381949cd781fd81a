/*
 * Content for the sync invitation dialog, hosted by BaseDialog through IDialogContents. It reports
 * all three buttons as valid, does not disable the first button at launch, and sets the invitation
 * help topic. Clicking a briefcase hyperlink opens a nested dialog for that briefcase's folder
 * locations, built around a SyncBriefcaseNegotiateViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    public partial class SyncInvitationDialogContent : DockPanel, IDialogContents
    {
        public SyncInvitationDialogContent()
        {
            InitializeComponent();
            // Set in the constructor so the topic is already in place before the hosting dialog is
            // shown.
            DialogHelpTopic = HelpTopicsEnum.Dialog_Invitation;
        }

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        /// <summary>
        /// None of the three buttons is ever blocked by this content.
        /// </summary>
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

        /// <summary>
        /// False means the first button starts enabled.
        /// </summary>
        public bool DisableBtn1AtLaunch()
        {
            return false; ;
        }

        /// <summary>
        /// Launch the add/remove briefcase dialog for the corresponding briefcase
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void HandleBriefcaseNodeClick( object sender, RoutedEventArgs args )
        {
            Hyperlink link = sender as Hyperlink;
            if ( sender == null )
            {
                return;
            }

            // The briefcase is null if the link's DataContext is not a Briefcase, and it is handed
            // to the view model without a check.
            Intel.FileSync.Briefcase briefcase = link.DataContext as Intel.FileSync.Briefcase;
            SyncBriefcaseNegotiateViewModel dataContext = new SyncBriefcaseNegotiateViewModel( briefcase );
            SyncBriefcaseFolderLocationsDialogContent content = new SyncBriefcaseFolderLocationsDialogContent();
            content.DataContext = dataContext;
            BaseDialog dialog = new BaseDialog( "Briefcase folder locations", DialogButtonType.Save, DialogButtonType.Cancel, DialogButtonType.NONE, content );
            // Shown modally with no Owner set, and its result is not read here.
            dialog.ShowDialog();
        }
    }
}
