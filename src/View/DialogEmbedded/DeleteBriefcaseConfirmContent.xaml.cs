/*
 * Supplies the body of a delete-briefcase confirmation to the dialog host through IDialogContents.
 * Every button check passes and button 1 is not disabled at launch, so this content holds back
 * none of the dialog's buttons.
 */
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.DialogEmbedded
{
    /// <summary>
    /// Interaction logic for DeleteBriefcaseConfirmContent.xaml
    /// </summary>
    public partial class DeleteBriefcaseConfirmContent : UserControl, IDialogContents
    {
        public DeleteBriefcaseConfirmContent()
        {
            this.InitializeComponent();
            this.DialogHelpTopic = HelpTopicsEnum.Default;
        }

        #region IDialogContents Members

        /// <summary>
        /// The help topic F1 and the help button open for this content.
        /// </summary>
        public HelpTopicsEnum DialogHelpTopic { get; set; }

        /// <summary>
        /// Virtual so a derived content can add checks. Here each IsBtnNValid returns true, as
        /// there is no input to validate.
        /// </summary>
        public virtual bool IsBtn1Valid()
        {
            return true;
        }

        public virtual bool IsBtn2Valid()
        {
            return true;
        }

        public virtual bool IsBtn3Valid()
        {
            return true;
        }

        public virtual bool DisableBtn1AtLaunch()
        {
            return false;
        }
        #endregion
    }
}
