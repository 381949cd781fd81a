using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
    /// <summary>
    /// Sets custom info and actions for dialog buttons. It must be implemented by
    /// dialog's content provider, which must be a WPF User Control.
    /// <para>Set this property as dialog's Content</para>
    /// </summary>
    public interface IDialogContents
    {
        /// <summary>
        /// Returns whether this button (ok) is enabled
        /// </summary>
        bool IsBtn1Valid();

        /// <summary>
        /// Returns whether the second button is enabled
        /// </summary>
        bool IsBtn2Valid();
        
        /// <summary>
        /// Returns whether the third button is enabled
        /// </summary>
        bool IsBtn3Valid();

        /// <summary>
        /// Gets a value indicating whether the ok to button should be disabled at launch.
        /// </summary>
        /// <value>
        ///   <c>true</c> if  [disable ok button at launch]; otherwise, <c>false</c>.
        /// </value>
        bool DisableBtn1AtLaunch();

        /// <summary>
        /// Gets or sets the dialog help topic.
        /// </summary>
        /// <value>The dialog help topic.</value>
        HelpTopicsEnum DialogHelpTopic { get; set; }
    }
}
