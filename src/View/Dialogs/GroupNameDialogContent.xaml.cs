using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Asks for the name of a favourites group, new or renamed; its DataContext is an
    /// AddGroupDialogViewModel or a RenameGroupDialogViewModel.
    /// </summary>
    public partial class GroupNameDialogContent : DockPanel, IDialogContents
    {
        public GroupNameDialogContent(HelpTopicsEnum helpTopic, string prompt)
        {
            InitializeComponent();
            DialogHelpTopic = helpTopic;
            PromptText.Text = prompt;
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
        /// The button starts disabled while the name box is empty (a new group).
        /// </summary>
        public bool DisableBtn1AtLaunch()
        {
            return !IsBtn1Valid();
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
