using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Asks for the name shown for a device, or for its original name when the device has been
    /// renamed; its DataContext is a RenameDeviceDialogViewModel.
    /// </summary>
    public partial class RenameDeviceDialogContent : DockPanel, IDialogContents
    {
        public RenameDeviceDialogContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Dialog_RenameDevice;
            Loaded += (s, e) => NameBox.Focus();
        }

        /// <summary>
        /// Gets whether the user chose the device's original name.
        /// </summary>
        public bool UseOriginalName
        {
            get { return OriginalNameRadioButton.IsChecked == true; }
        }

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        /// <summary>
        /// OK is valid for the original name or for a typed name that is not only blanks.
        /// </summary>
        public bool IsBtn1Valid()
        {
            return UseOriginalName || !string.IsNullOrWhiteSpace(NameBox.Text);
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
        /// OK starts enabled, since the box starts with the device's name.
        /// </summary>
        public bool DisableBtn1AtLaunch()
        {
            return false;
        }

        /// <summary>
        /// Typing a name chooses it over the original name.
        /// </summary>
        private void OnNameChanged(object sender, TextChangedEventArgs e)
        {
            NewNameRadioButton.IsChecked = true;
            EnableOk();
        }

        private void OnChoiceChecked(object sender, RoutedEventArgs e)
        {
            EnableOk();
        }

        private void EnableOk()
        {
            BaseDialog dialog = Window.GetWindow(this) as BaseDialog;
            if (dialog != null)
            {
                dialog.BaseDialogBtn1.IsEnabled = IsBtn1Valid();
            }
        }
    }
}
