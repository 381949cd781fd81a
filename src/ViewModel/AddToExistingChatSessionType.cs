/*
 * Carries two settable references, a NodeViewModel invitee and the inviting ChatViewModel, with no
 * logic of its own.
 */
using System.Windows;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class AddToExistingChatSessionType
    {
        public NodeViewModel InviteeDVM{
           get; set;
        }
        public ChatViewModel InvitorChatViewModel{
            get; set;
        }
    }
}
