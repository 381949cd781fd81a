using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// View model for the delete group dialog.
    /// </summary>
    public class DeleteGroupDialogViewModel
    {
        /// <summary>
        /// The node the dialog acts on.
        /// </summary>
        public Node TheNode { get; set; }
    }

    /// <summary>
    /// Interaction logic for DeleteGroupDialogContent.xaml
    /// </summary>
    public partial class DeleteGroupDialogContent : DockPanel, IDialogContents
    {
        /// <summary>
        ///  Constructor
        /// </summary>
        public DeleteGroupDialogContent () 
            : base ()
        {
            // The keep or delete choice lives in the two XAML radio buttons; keep is checked at
            // launch.
            InitializeComponent ();

            // Set after InitializeComponent. The setter is public, so callers can replace it.
            this.DialogHelpTopic = HelpTopicsEnum.Dialog_DeleteFolder;
        }



        #region IDialog implementation
        /// <summary>
        /// Return true if the BUTTOM1 is to be enabled.
        /// </summary>
        public bool IsBtn1Valid () { return (true); }

        /// <summary>
        /// Returns true if BUTTON2 is to be enabled.
        /// </summary>
        public bool IsBtn2Valid () { return (true); }

        /// <summary>
        /// as of now it is always true to let the dialog be hindrance free.
        /// </summary>
        public bool IsBtn3Valid () { return (true); }

        /// <summary>
        /// False together with the Is*Valid methods means every button is enabled from the moment
        /// the dialog opens.
        /// </summary>
        public bool DisableBtn1AtLaunch () { return (false); }


        /// <summary>
        /// This is the HelpIndex to call when this dialog is open
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get;  set; }
        #endregion
    }
}
