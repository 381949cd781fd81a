/*
 * Offers three ways to add a legacy device, and records which button was pressed in
 * SelectedMethod. Each button handler stores its choice, detaches the button handlers and closes
 * the dialog. The static AddLegacyDevice shows this dialog modally, reads SelectedMethod once it
 * closes, and opens the Pin, PushButton or Manual dialog to match. Closing the dialog by any other
 * route runs only the Closed cleanup, so SelectedMethod stays Unknown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded
{
    public class AddLegacyDeviceMethodsDialog : BaseDialog
    {
        #region Enumerator

        /// <summary>
        /// Unknown is the default and means no button was pressed; no AddLegacyDevice case handles
        /// it.
        /// </summary>
        public enum AddLegacyDeviceMethod
        {
            Manual,
            Pin,
            PushButton,
            Unknown
        }

        #endregion
        #region Class Properties
        /// <summary>
        /// Holds Unknown until a button sets it, so a dialog closed without any choice reads as
        /// Unknown.
        /// </summary>
        public AddLegacyDeviceMethod SelectedMethod { get; set; } = AddLegacyDeviceMethod.Unknown;
        /// <summary>
        /// Supplies the three buttons that both constructors attach to and Cleanup detaches from.
        /// </summary>
        private AddLegacyDeviceMethodsContent _content;
        #endregion

        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        public AddLegacyDeviceMethodsDialog()
            : base((string)Application.Current.FindResource("Dlg_Title_AddLegacyDevice_Methods"),
            DialogButtonType.Close, DialogButtonType.NONE, DialogButtonType.NONE, null)
        {
            this.Owner = App.MainWindow;
            this._content = new AddLegacyDeviceMethodsContent();
            this.DialogContents.Content = this._content;

            this._content.buttonManual.Click += new RoutedEventHandler(buttonManual_Click);
            this._content.buttonPin.Click += new RoutedEventHandler(buttonPin_Click);
            this._content.buttonPushButton.Click += new RoutedEventHandler(buttonPushButton_Click);
            this.Closed += new EventHandler(AddLegacyDeviceMethodsDialog_Closed);
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="o">The child element of the dialog</param>
        public AddLegacyDeviceMethodsDialog(object o)
            : base((string)Application.Current.FindResource("Dlg_Title_AddLegacyDevice_Methods"),
            DialogButtonType.Close, DialogButtonType.NONE, DialogButtonType.NONE, o)
        {
            this.Owner = App.MainWindow;
            // The passed object becomes the content only when it is an
            // AddLegacyDeviceMethodsContent; otherwise the cast yields null and the button lookups
            // that follow throw.
            this._content = o as AddLegacyDeviceMethodsContent;
            this.DialogContents.Content = this._content;

            this._content.buttonManual.Click += new RoutedEventHandler(buttonManual_Click);
            this._content.buttonPin.Click += new RoutedEventHandler(buttonPin_Click);
            this._content.buttonPushButton.Click += new RoutedEventHandler(buttonPushButton_Click);
            this.Closed += new EventHandler(AddLegacyDeviceMethodsDialog_Closed);
        }

        #endregion
        #region Methods
        /// <summary>
        /// Shows the method chooser modally, then the dialog of the chosen method. A chooser
        /// closed without a choice (Unknown) opens nothing.
        /// </summary>
        public static void AddLegacyDevice()
        {
            AddLegacyDeviceMethodsDialog methodsDialog = new AddLegacyDeviceMethodsDialog();
            methodsDialog.ShowDialog();

            // ShowDialog returns only after the dialog closes, so SelectedMethod holds its final
            // value here.
            switch (methodsDialog.SelectedMethod)
            {
                case AddLegacyDeviceMethod.Pin:
                    new AddLegacyDevicePinDialog().ShowDialog();
                    break;
                case AddLegacyDeviceMethod.PushButton:
                    new AddLegacyDevicePushButtonDialog().ShowDialog();
                    break;
                case AddLegacyDeviceMethod.Manual:
                    new AddLegacyDeviceManuallyDialog().ShowDialog();
                    break;
            }
        }
        #endregion
        #region Event Handler
        /// <summary>
        /// SelectedMethod is set before Close, so the caller's ShowDialog returns with the choice
        /// already stored.
        /// </summary>
        private void buttonManual_Click(object sender, RoutedEventArgs e)
        {
            this.SelectedMethod = AddLegacyDeviceMethod.Manual;
            this.Cleanup();
            this.Close();
        }
        private void buttonPin_Click(object sender, RoutedEventArgs e)
        {
            this.SelectedMethod = AddLegacyDeviceMethod.Pin;
            this.Cleanup();
            this.Close();
        }

        private void buttonPushButton_Click(object sender, RoutedEventArgs e)
        {
            this.SelectedMethod = AddLegacyDeviceMethod.PushButton;
            this.Cleanup();
            this.Close();
        }

        private void CancelConnectionButton_Click(object sender, RoutedEventArgs e)
        {
            this.Cleanup();
            this.Close();
        }

        /// <summary>
        /// Also runs after a button handler has already called Cleanup; removing a handler that is
        /// no longer attached does nothing, so the second call is harmless.
        /// </summary>
        private void AddLegacyDeviceMethodsDialog_Closed(object sender, EventArgs e)
        {
            this.Cleanup();
        }
        /// <summary>
        /// The delegates built here compare equal to the constructor's delegates because they share
        /// method and target, so the removals take effect.
        /// </summary>
        private void Cleanup()
        {
            this._content.buttonManual.Click -= new RoutedEventHandler(buttonManual_Click);
            this._content.buttonPin.Click -= new RoutedEventHandler(buttonPin_Click);
            this._content.buttonPushButton.Click -= new RoutedEventHandler(buttonPushButton_Click);
        }
        #endregion
    }
}
