/*
 * Dialog content that shows the executing assembly's name and version. Once loaded, it hides the
 * HelpButton found on its top-level control. Its IDialogContents members report all three buttons
 * as valid and do not disable the first button at launch.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
	public partial class AboutDialogContent : DockPanel, IDialogContents
	{
		#region Constructor
		/// <summary>
		/// Shows the program's name and the version of its assembly.
		/// </summary>
		public AboutDialogContent()
		{
			InitializeComponent();
			AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
			ProgramName.Text = assemblyName.Name;
			VersionText.Text = "Version " + assemblyName.Version;
			Loaded += OnAboutDialogLoaded;
			DialogHelpTopic = HelpTopicsEnum.Default;
		}
		#endregion

		#region Event handlers
		void OnAboutDialogLoaded(object sender, RoutedEventArgs e)
		{
			// remove the help button from the Parent
			Button helpButton = (Utilities.GetTopControl(this) as FrameworkElement).FindName("HelpButton") as Button;
			// When the top control has no element named HelpButton, nothing is changed.
			if (helpButton != null)
				helpButton.Visibility = Visibility.Collapsed;
		}
		#endregion

		#region IDialogContents Implementation
		public bool IsBtn1Valid() { return true; }
		public bool IsBtn2Valid() { return true; }
		public bool IsBtn3Valid() { return true; }
		public bool DisableBtn1AtLaunch() { return false; }
		public HelpTopicsEnum DialogHelpTopic { get; set; }
		#endregion
	}
}
