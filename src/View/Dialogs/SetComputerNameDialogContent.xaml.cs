using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Asks for the name this PC shows to other devices; its DataContext is a SetComputerNameDialogViewModel.
    /// </summary>
    public partial class SetComputerNameDialogContent : DockPanel, IDialogContents
    {
        public SetComputerNameDialogContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Dialog_SetComputerName;
            Loaded += (s, e) => NameBox.Focus();
        }

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        /// <summary>
        /// OK is valid once a name that is not only blanks is typed.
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

        public bool DisableBtn1AtLaunch()
        {
            return true;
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
