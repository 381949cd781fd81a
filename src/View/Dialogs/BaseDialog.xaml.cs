using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Interaction logic for BaseDialog.xaml
    /// </summary>
    public partial class BaseDialog : Window
    {
        #region Data
        /// <summary>
        /// Each button type starts as NONE, which collapses its button, and DialogResult
        /// stays NONE until a button or the close button sets it.
        /// </summary>
        private DialogButtonType _button1Type = DialogButtonType.NONE;
        private DialogButtonType _button2Type = DialogButtonType.NONE;
        private DialogButtonType _button3Type = DialogButtonType.NONE;
        private DialogButtonType _dialogResult = DialogButtonType.NONE;
        private RelayCommand _button1Command;
        private RelayCommand _button2Command;
        private RelayCommand _button3Command;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor Display title, dialogType, dialog buttons and content
        /// </summary>
        /// <param name="title"></param>
        /// <param name="button1Type"></param>
        /// <param name="button2Type"></param>
        /// <param name="button3Type"></param>
        /// <param name="dialogContents"></param>
        public BaseDialog(string title, DialogButtonType button1Type, DialogButtonType button2Type, DialogButtonType button3Type, Object dialogContents)
        {
            // InitializeComponent must run first, because every named element used below is only
            // created by it.
            InitializeComponent();

            // Set title
            BaseDialogTitle.Text = title;

            // Set Button1
            BaseDialogBtn1.Command = Button1Command;
            // The command is assigned before the type is stored, which works because the command
            // reads the type field only when it executes.
            _button1Type = button1Type;
            SetButtonText(BaseDialogBtn1, _button1Type);

            // Set Button2
            BaseDialogBtn2.Command = Button2Command;
            _button2Type = button2Type;
            SetButtonText(BaseDialogBtn2, _button2Type);

            // Set Button3
            BaseDialogBtn3.Command = Button3Command;
            _button3Type = button3Type;
            SetButtonText(BaseDialogBtn3, _button3Type);

            // Hide Buttons if there are no buttons to show
            if ((_button1Type == DialogButtonType.NONE) && (_button2Type == DialogButtonType.NONE) && (_button3Type == DialogButtonType.NONE))
            {
                // The panel is collapsed when all three buttons are NONE; a single NONE button
                // among others is collapsed by SetButtonText.
                ButtonStackPanel.Visibility = Visibility.Collapsed;
            }

            // Set dialog contents
            DialogContents.Content = dialogContents;

            // The dialog is sized to HomeView and placed on the main window's top-left corner, so
            // the translucent outer border covers the whole window like an overlay.
            Width = App.HomeView.Width;
            Height = App.HomeView.Height;

            Left = App.MainWindow.Left;
            Top = App.MainWindow.Top;

        }
        #endregion Constructor

        #region override
        /// <summary>
        /// The base Window.OnActivated raises Activated, then StopFlash runs.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            //Shut off flashing in case a tray balloon was triggered by a device notification
            App.HomeViewModel.StopFlash();
        }
        #endregion override

        #region Properties

        /// <summary>
        /// The command is created on first read and then cached, so the constructor and any binding
        /// share one instance.
        /// </summary>
        public ICommand Button1Command
        {
            get
            {
                if (_button1Command == null)
                {
                    _button1Command = new RelayCommand(param => ExecuteButton1Command());
                }
                return _button1Command;
            }
        }

        public ICommand Button2Command
        {
            get
            {
                if (_button2Command == null)
                {
                    _button2Command = new RelayCommand(param => ExecuteButton2Command());
                }
                return _button2Command;
            }
        }

        public ICommand Button3Command
        {
            get
            {
                if (_button3Command == null)
                {
                    _button3Command = new RelayCommand(param => ExecuteButton3Command());
                }
                return _button3Command;
            }
        }

        /// <summary>
        /// Execution code for Button1
        /// </summary>
        private void ExecuteButton1Command()
        {
            // The button's enabled state and the content's validity must both pass;
            // DialogContents.Content has to implement IDialogContents, or the cast throws.
            if ((BaseDialogBtn1.IsEnabled) && (((IDialogContents)DialogContents.Content).IsBtn1Valid()))
            {
                // DialogResult is set before the hide animation starts, so it is already final
                // when the window closes.
                DialogResult = _button1Type;
                HideWindow();
            }
        }
        /// <summary>
        /// Execution code for Button2
        /// </summary>
        private void ExecuteButton2Command()
        {
            if ((BaseDialogBtn2.IsEnabled) && (((IDialogContents)DialogContents.Content).IsBtn2Valid()))
            {
                DialogResult = _button2Type;
                HideWindow();
            }
        }

        /// <summary>
        /// Execution code for Button3
        /// </summary>
        private void ExecuteButton3Command()
        {
            if ((BaseDialogBtn3.IsEnabled) && (((IDialogContents)DialogContents.Content).IsBtn3Valid()))
            {
                DialogResult = _button3Type;
                HideWindow();
            }
        }

        /// <summary>
        /// This hides Window.DialogResult and returns the chosen button type instead of a bool, so
        /// ShowDialog's own result is not set by these buttons.
        /// </summary>
        public DialogButtonType DialogResult
        {
            get { return _dialogResult; }
            set { _dialogResult = value; }
        }
        #endregion Properties

        #region Dialog Display Methods
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // This repeats the constructor's sizing on Load, so the overlay follows the window's
            // size at the time it is shown.
            Width = App.HomeView.Width;
            Height = App.HomeView.Height;

            Left = App.MainWindow.Left;
            Top = App.MainWindow.Top;

            // This fades the outer border from opacity 0 to 1 over 0.2 seconds.
            ShowWindow();

            //Attach to the "Hide" completed animation event so we can close the dialog window on the hide event.
            Border outter = Template.FindName("outterBorder", this) as Border;
            // The window only closes after the 0.2-second fade in HideState completes, so every
            // dismissal goes through HideWindow and not straight to Close.
            foreach (VisualStateGroup group in VisualStateManager.GetVisualStateGroups(outter))
            {
                foreach (VisualState state in group.States)
                {
                    if (state.Name == "HideState")
                    {
                        // This handler is added on every Loaded event, so a window that loads
                        // again gets one more Close call per hide.
                        state.Storyboard.Completed += HideAnimationCompleted;
                    }
                }
            }
        }

        public void ShowWindow()
        {
            VisualStateManager.GoToState(this, "ShowState", true);
        }

        public void HideWindow()
        {
            VisualStateManager.GoToState(this, "HideState", true);
        }
        #endregion Dialog Display Methods

        #region Event Handlers
        /// <summary>
        /// This runs Close when the fade-out storyboard finishes; without it the dialog would stay
        /// invisible but open.
        /// </summary>
        private void HideAnimationCompleted(object sender, EventArgs e)
        {
            Close();
        }

        private void OnHelpClicked(object sender, RoutedEventArgs e)
        {
            // This throws if the content is null or does not implement IDialogContents.
            IDialogContents dcContent = (IDialogContents)DialogContents.Content;
            DashboardHelp.LaunchHelp(dcContent.DialogHelpTopic);
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            // The X button always reports Close, no matter which types the three buttons have.
            DialogResult = DialogButtonType.Close;
            HideWindow();
        }

        private void OnWindowContentRendered(object sender, EventArgs e)
        {
            IDialogContents dcContent = (IDialogContents)DialogContents.Content;
            // This step runs only after the first render, so focus has already been given out and
            // can be saved and put back.
            if ((dcContent != null) && (dcContent.DisableBtn1AtLaunch()))
            {
                // Save the current iput element
                IInputElement inputElement = FocusManager.GetFocusedElement(this);

                BaseDialogBtn1.IsEnabled = false;
                // This exception applies only to SetComputerNameDialogContent; every other content
                // keeps button 1 disabled until its own logic enables it.
                if ((dcContent is SetComputerNameDialogContent) && (dcContent.IsBtn1Valid()))
                {
                    BaseDialogBtn1.IsEnabled = true; //This is to allow the user to press the ok button immediately if the new name was passed into this dialog
                }

                // Restore the element that had focus
                inputElement.Focus();

                // If the element was a textbox, select all the text
                if (inputElement is TextBox)
                {
                    ((TextBox)inputElement).SelectAll();
                }
            }
        }
        #endregion Event Handlers

        #region Utils
        /// <summary>
        /// Set Text in the command buttons based on the type
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="btnType"></param>
        void SetButtonText(Button btn, DialogButtonType btnType)
        {
            // Each known type loads a localized string from application resources, and
            // FindResource throws if the key is missing; NONE and any unlisted type collapse the
            // button.
            switch (btnType)
            {
                case DialogButtonType.Ok:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_OK");
                    break;

                case DialogButtonType.Save:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_Save");
                    break;

                case DialogButtonType.Cancel:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_Cancel");
                    break;

                case DialogButtonType.Block:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_Block");
                    break;

                case DialogButtonType.Close:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_Close");
                    break;

                case DialogButtonType.Delete:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_Delete");
                    break;

                case DialogButtonType.StartChat:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_StartChat");
                    break;

                case DialogButtonType.ReceiveFiles:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_ReceiveFiles");
                    break;

                case DialogButtonType.EstablishConnection:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_EstablishConnection");
                    break;

                case DialogButtonType.Decline:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_Decline");
                    break;

                case DialogButtonType.Add:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_Add");
                    break;

                case DialogButtonType.Accept:
                    btn.Content = (string)Application.Current.FindResource("Dlg_Base_Accept");
                    break;

                default:
                    btn.Content = null;
                    btn.Visibility = Visibility.Collapsed;
                    break;
            }
        }
        #endregion Utils

        /// <summary>
        /// F1, through ApplicationCommands.Help, opens the same topic as the "?" button.
        /// </summary>
        private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            IDialogContents dcContent = (IDialogContents)DialogContents.Content;
            DashboardHelp.LaunchHelp(dcContent.DialogHelpTopic);
        }
    }
}
