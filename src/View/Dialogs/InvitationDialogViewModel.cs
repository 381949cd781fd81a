/*
 * Gives an invitation dialog its bound values: the invitation type picks the icon URI, and the
 * node, the type and the different-group flag decide which warnings show.
 */
using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs
{
	public class InvitationDialogViewModel
	{
		public Node TheNode { get; set; }
		public string InviteMessage { get; set; }
		public InvitationType TheInvitationType { get; set; }
		public bool showConnectToDiffGroupWarning { get; set; }

		public string ImageSource
		{
			get
			{
				// Types other than Chat and FileTransfer get the connect icon.
				switch (TheInvitationType)
				{
					case InvitationType.Chat:
						return @"/CCDash;component/Images/ContextualIcons/Plugin_Chat_Normal.png";
					case InvitationType.FileTransfer:
						return @"/CCDash;component/Images/ContextualIcons/Plugin_File_Transfer_Normal.png";
					default:
						return @"/CCDash;component/Images/ContextualIcons/Contextual_Connect_Normal.png";
				}
			}
		}

		public Visibility WarningMessageVisibility
		{
			get
			{
				// Shown only for file transfers with a node set.
				if (TheNode != null && TheInvitationType == InvitationType.FileTransfer)
					return Visibility.Visible;
				else
					return Visibility.Collapsed;
			}
		}

		public Visibility ConnectDiffGroupWarningVisibility
		{
			get
			{
				// A null node hides this warning even when the flag is true.
				if (TheNode != null && showConnectToDiffGroupWarning)
					return Visibility.Visible;
				else
					return Visibility.Collapsed;
			}
		}
	}
}
