using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Resources
{
	/// <summary>
	/// Renderer and override of the Microsoft Resource Dictionary
	/// </summary>
	public partial class CommonResources : ResourceDictionary
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CommonResources()
		{
		}

		/// <summary>
		/// Drag Enter event handler for the left side repeat 
		/// button - need to scroll the canvas to the left
		/// </summary>
		private void repeatButtonLeft_DragEnter( object sender, DragEventArgs e )
		{
			// Wired in the ScrollViewer template to the left button, whose Command is
			// ScrollBar.LineLeftCommand.
			RepeatButton rb = sender as RepeatButton;
			// Scrolls one line per DragEnter, so the drag must leave and re-enter the button to
			// scroll again.
			rb.Command.Execute( null );
		}

		/// <summary>
		/// Drag Enter event handler for the right side repeat 
		/// button - need to scroll the canvas to the right
		/// </summary>
		private void repeatButtonRight_DragEnter( object sender, DragEventArgs e )
		{
			RepeatButton rb = sender as RepeatButton;
			// Same as the left button, using LineRightCommand.
			rb.Command.Execute( null );
		}
	}
}
