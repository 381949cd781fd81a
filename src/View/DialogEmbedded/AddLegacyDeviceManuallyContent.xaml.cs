using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded
{
    /// <summary>
    /// Interaction logic for AddLegacyDeviceManuallyContent.xaml
    /// </summary>
    public partial class AddLegacyDeviceManuallyContent : Grid, IDialogContents
    {
        /// <summary>
        /// Shows the hotspot settings read-only; AddLegacyDeviceManuallyDialog sets the
        /// AddLegacyDeviceManuallyViewModel as DataContext.
        /// </summary>
        public AddLegacyDeviceManuallyContent()
        {
            InitializeComponent();
            DialogHelpTopic = HelpTopicsEnum.Dialog_AddLegacyDeviceManual;
        }

        #region IDialogContents Members

        /// <summary>
        /// The dialog closes itself from its own Click handler on button 1, so the base command
        /// never accepts for this content and the window is not closed twice.
        /// </summary>
        public bool IsBtn1Valid()
        {
            return false;
        }

        public bool IsBtn2Valid()
        {
            return false;
        }

        public bool IsBtn3Valid()
        {
            return false;
        }

        public bool DisableBtn1AtLaunch()
        {
            return false;
        }

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        #endregion
    }
}
