/*
 * Shows a modal-ready dialog with a Close button and the content for adding a legacy device
 * manually. The constructor pairs that content with a new view model as its data context, and the
 * button only closes the dialog. The Closed handler then detaches the button's click handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded
{
    public class AddLegacyDeviceManuallyDialog : BaseDialog
    {
        private AddLegacyDeviceManuallyContent _content;
        private AddLegacyDeviceManuallyViewModel _vm;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddLegacyDeviceManuallyDialog"/> class.
        /// </summary>
        public AddLegacyDeviceManuallyDialog()
            : base((string)Application.Current.FindResource("Dlg_Title_AddLegacyDevice_Manually"),
            DialogButtonType.Close, DialogButtonType.NONE, DialogButtonType.NONE, null)
        {
            this.Owner = App.MainWindow;
            this._content = new AddLegacyDeviceManuallyContent();
            this._vm = new AddLegacyDeviceManuallyViewModel();
            // Each dialog gets its own view model, so no entered state carries over between
            // openings.
            this._content.DataContext = this._vm;
            this.DialogContents.Content = this._content;

            this.BaseDialogBtn1.Click += new RoutedEventHandler(BaseDialogBtn1_Click);
            this.Closed += new EventHandler(AddLegacyDeviceManuallyDialog_Closed);
        }

        #region Event Handler
        void BaseDialogBtn1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void AddLegacyDeviceManuallyDialog_Closed(object sender, EventArgs e)
        {
            // A new delegate of the same method and target compares equal, so this removes the
            // handler added in the constructor.
            this.BaseDialogBtn1.Click -= new RoutedEventHandler(BaseDialogBtn1_Click);
        }
        #endregion

    }
}
