/*
 * Shows an error text in a modal dialog owned by another window. The static ShowErrorMessage
 * overloads build the dialog, put the text into ErrorMessageTextBox and block in ShowDialog until
 * the OK or close handler calls Close, while help commands are passed on to DashboardHelp.
 */
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using System.Windows;
using System.Windows.Input;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Interaction logic for ErrorView.xaml
    /// </summary>
    public partial class ErrorView : Window
    {
        public ErrorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses the application's main window as owner; ShowDialog returns only after the dialog is
        /// closed.
        /// </summary>
        public static void ShowErrorMessage(string errorMsg)
        {
            ErrorView errorView = new ErrorView
            {
                ErrorMessageTextBox = { Text = errorMsg }, Owner = Application.Current.MainWindow
            };
            errorView.ShowDialog();
        }

        public static void ShowErrorMessage(FrameworkElement control, string errorMsg)
        {
            // A control that is itself a Window owns the dialog directly; otherwise the window
            // containing the control is looked up.
            Window window = control as Window ?? Window.GetWindow(control);
            ErrorView errorView = new ErrorView
            {
                ErrorMessageTextBox = { Text = errorMsg }, Owner = window
            };
            errorView.ShowDialog();
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove moves the window with the mouse while the left button stays down.
            DragMove();
        }

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DashboardHelp.Help_Executed(sender, e);
        }

        private void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            DashboardHelp.Help_CanExecute(sender, e);
        }
    }
}
