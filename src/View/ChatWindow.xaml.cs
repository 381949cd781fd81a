using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// The window of a chat: its lines, a box to send a line, and a list to invite another nearby device.
    /// </summary>
    public partial class ChatWindow : Window
    {
        private readonly ChatViewModel vm;

        /// <summary>
        /// Creates the window over a chat.
        /// </summary>
        /// <param name="vm">The chat shown.</param>
        public ChatWindow(ChatViewModel vm)
        {
            InitializeComponent();
            this.vm = vm;
            DataContext = vm;
            vm.ChatLines.CollectionChanged += (s, e) => ChatScroller.ScrollToEnd();
            Loaded += (s, e) => MessageText.Focus();
        }

        private void OnSendClicked(object sender, RoutedEventArgs e)
        {
            vm.SendMessage(MessageText.Text);
            MessageText.Clear();
            MessageText.Focus();
        }

        /// <summary>
        /// Lists the nearby devices that do not take part in the chat yet.
        /// </summary>
        private void OnInviteeDropDownOpened(object sender, EventArgs e)
        {
            List<string> names = vm.ParticipantNames;
            InviteeBox.ItemsSource = App.DataStore.AllDevices.Where(d => d.IsAvailable && !names.Contains(d.DisplayName)).ToList();
        }

        private void OnAddPeopleClicked(object sender, RoutedEventArgs e)
        {
            NodeViewModel invitee = InviteeBox.SelectedItem as NodeViewModel;
            if (invitee != null)
            {
                App.ServiceController.AddToExistingChatSession(new AddToExistingChatSessionType { InviteeDVM = invitee, InvitorChatViewModel = vm });
                InviteeBox.SelectedItem = null;
            }
        }

        /// <summary>
        /// A close by the user goes through CloseServiceDialog, which ends the service and closes
        /// the window again once the controller no longer lists it.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (App.ServiceController.ActiveServiceWindows.Contains(this))
            {
                e.Cancel = true;
                Utilities.CloseServiceDialog(Enum_ServiceType.Chat, this);
            }
        }
    }
}
