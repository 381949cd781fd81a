using System.Windows;
using System.Windows.Controls;

using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Interaction logic for BlockDeviceDialogContent.xaml
    /// </summary>
    public partial class BlockDeviceDialogContent : DockPanel, IDialogContents
    {
        #region ---- Constructors ----

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockDeviceDialogContent"/> class.
        /// </summary>
        public BlockDeviceDialogContent()
        {
            // The help topic is set on every instance but stays settable afterwards.
            InitializeComponent();

            DialogHelpTopic = HelpTopicsEnum.Dialog_BlockDevice;
        }
        
        #endregion


        #region IDialogContents Members

        /// <summary>
        /// Is Button 1 valid?
        /// </summary>
        /// <returns>True for yes, false for no.</returns>
        public bool IsBtn1Valid()
        {
            // This dialog has no input to validate, so all three buttons are always valid.
            return true;
        }

        /// <summary>
        /// Is Button 2 valid?
        /// </summary>
        /// <returns>True for yes, false for no.</returns>
        public bool IsBtn2Valid()
        {
            return true;
        }

        /// <summary>
        /// Is Button 3 valid?
        /// </summary>
        /// <returns>True for yes, false for no.</returns>
        public bool IsBtn3Valid()
        {
            return true;
        }

        /// <summary>
        /// Disable Button 1 at launch?
        /// </summary>
        /// <returns>True for yes, false for no.</returns>
        public bool DisableBtn1AtLaunch()
        {
            // Button 1 is always enabled as soon as the dialog opens.
            return false;
        }

        /// <summary>
        /// Gets or sets DialogHelpTopic.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }
        #endregion
    }


    /// <summary>
    /// View model for BlockDeviceDialogContent.
    /// </summary>
    public class BlockDeviceDialogViewModel
    {
        /// <summary>
        /// Gets or sets TheNode.  The View Model node to delete.
        /// </summary>
        public Node TheNode
        {
            // This is a plain property with no change notification, so bindings see only the value
            // present when they bind.
            get;
            set;
        }
    }
}
