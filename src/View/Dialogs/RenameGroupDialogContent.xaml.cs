using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Asks for a new name of a favourites group; its DataContext is a RenameGroupDialogViewModel.
    /// </summary>
    public partial class RenameGroupDialogContent : DockPanel, IDialogContents
    {
        public RenameGroupDialogContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Dialog_RenameFolder;
            Loaded += (s, e) => NameBox.Focus();
        }

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        /// <summary>
        /// The button is valid once a name that is not only blanks is typed.
        /// </summary>
        public bool IsBtn1Valid()
        {
            return !string.IsNullOrWhiteSpace(NameBox.Text);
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
        /// OK starts enabled, since the box starts with the group's name.
        /// </summary>
        public bool DisableBtn1AtLaunch()
        {
            return false;
        }

        private void OnNameChanged(object sender, TextChangedEventArgs e)
        {
            BaseDialog dialog = Window.GetWindow(this) as BaseDialog;
            if (dialog != null)
            {
                dialog.BaseDialogBtn1.IsEnabled = IsBtn1Valid();
            }
        }
    }
}
