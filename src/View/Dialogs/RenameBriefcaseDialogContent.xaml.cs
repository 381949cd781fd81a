using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Asks for a briefcase's new name; its DataContext is a SyncBriefcaseRenameViewModel.
    /// </summary>
    public partial class RenameBriefcaseDialogContent : DockPanel, IDialogContents
    {
        public RenameBriefcaseDialogContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Default;
            Loaded += (s, e) => NameBox.Focus();
        }

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        /// <summary>
        /// Save renames the briefcase, and closes the dialog only when the rename worked; otherwise
        /// the view model's error shows.
        /// </summary>
        public bool IsBtn1Valid()
        {
            return ((SyncBriefcaseRenameViewModel)DataContext).Save();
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
    }
}
