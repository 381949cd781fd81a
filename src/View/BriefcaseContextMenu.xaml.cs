/*
 * A context menu for one briefcase whose DataContext is a SyncBriefcaseViewModel. Each command
 * handler builds a dialog around that view model and shows it modally. Open shows the management
 * view, Save As shows a rename dialog, and Delete asks for confirmation, deleting only when the
 * Delete button closed the dialog. All commands are always enabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    public partial class BriefcaseContextMenu : ContextMenu
    {
        public BriefcaseContextMenu()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// An as-cast gives null if the DataContext is some other type; the handlers pass it on
        /// without checking.
        /// </summary>
        private SyncBriefcaseViewModel ViewModel
        {
            get { return this.DataContext as SyncBriefcaseViewModel; }
        }

        private void HandleOpenCommandExecuted( Object sender, ExecutedRoutedEventArgs e )
        {
            BriefcaseManagementView view = new BriefcaseManagementView();
            // Wraps the menu's own view model, so the management view acts on the same briefcase.
            view.DataContext = new SyncBriefcaseManagementViewModel( this.ViewModel );
            view.ShowDialog();
        }

        private void HandleSaveAsCommandExecuted( Object sender, ExecutedRoutedEventArgs e )
        {
            SyncBriefcaseRenameViewModel viewModel = new SyncBriefcaseRenameViewModel( this.ViewModel );
            RenameBriefcaseDialogContent dialogContent = new RenameBriefcaseDialogContent();
            dialogContent.DataContext = viewModel;
            BaseDialog dialog = new BaseDialog( 
                "Rename Briefcase", 
                DialogButtonType.Save, 
                DialogButtonType.Cancel, 
                DialogButtonType.NONE, 
                dialogContent );
            // Setting the main window as owner ties the modal dialog to it instead of leaving it
            // free-standing.
            dialog.Owner = Application.Current.MainWindow;
            // The result is not checked here, so whatever Save does happens inside the rename view
            // model or dialog.
            dialog.ShowDialog();
        }

        /// <summary>
        /// Deletes the briefcase once the user confirms it.
        /// </summary>
        private void HandleDeleteCommandExecuted( Object sender, ExecutedRoutedEventArgs e )
        {
            DeleteBriefcaseConfirmContent dialogContent = new DeleteBriefcaseConfirmContent();
            dialogContent.DataContext = this.ViewModel;
            BaseDialog dialog = new BaseDialog( 
                "Delete Briefcase", 
                DialogButtonType.Delete, 
                DialogButtonType.Cancel, 
                DialogButtonType.NONE, 
                dialogContent );
            dialog.Owner = Application.Current.MainWindow;
            dialog.ShowDialog();
            // BaseDialog's DialogResult is compared with a DialogButtonType, so Cancel or closing
            // the dialog any other way leaves the briefcase in place.
            if ( dialog.DialogResult == DialogButtonType.Delete )
            {
                this.ViewModel.DeleteBriefcase();
            }
        }

        private void CommandBinding_CanExecute( Object sender, CanExecuteRoutedEventArgs e )
        {
            // Every bound command stays enabled whatever state the view model is in.
            e.CanExecute = true;
        }
    }
}
