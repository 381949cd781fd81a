using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Intel.Wireless.ComputeContinuum.Dashboard.Service;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// A chat with one or more devices. The side that invited keeps one chat service per other
    /// device and passes each message on to the others; it hands its session id to each device
    /// that joins (ForwardSessionID, answered by SessionIDReceived), and tells the others who
    /// joined or left (DeviceJoinedLeftUpdate) and the newcomer who takes part (AllParticipantsList).
    /// </summary>
    public class ChatViewModel : ViewModelBase, IServiceViewModel
    {
        private readonly Dictionary<MiniDashboardLib.Service, NodeViewModel> links = new Dictionary<MiniDashboardLib.Service, NodeViewModel>();
        private string participants;

        /// <summary>
        /// Starts a chat over a connected chat service.
        /// </summary>
        /// <param name="service">The chat service with the other device.</param>
        /// <param name="remoteDVM">The other device.</param>
        /// <param name="isInvitor">True when this PC asked for the chat.</param>
        public ChatViewModel(MiniDashboardLib.Service service, NodeViewModel remoteDVM, bool isInvitor)
        {
            ChatLines = new ObservableCollection<ChatLineEntry>();
            RemoteDVM = remoteDVM;
            IsInvitor = isInvitor;
            SessionID = isInvitor ? Guid.NewGuid() : Guid.Empty;
            Join(service, remoteDVM);
            if (isInvitor)
            {
                Send(service, NewPacket(ChatPacket.EnumMessageType.ForwardSessionID));
            }
        }

        public NodeViewModel RemoteDVM { get; set; }

        public bool IsInvitor { get; set; }

        public event Action HandshakeCompleteEvent;

        /// <summary>Gets the id of the chat session all devices share.</summary>
        public Guid SessionID { get; private set; }

        /// <summary>Gets the lines of the chat.</summary>
        public ObservableCollection<ChatLineEntry> ChatLines { get; private set; }

        /// <summary>Gets the names of the devices in the chat.</summary>
        public string Participants
        {
            get { return participants; }
            private set
            {
                participants = value;
                OnPropertyChanged("Participants");
            }
        }

        /// <summary>Gets the names in Participants, one each.</summary>
        public List<string> ParticipantNames
        {
            get { return (Participants ?? string.Empty).Split(new[] { "; " }, StringSplitOptions.None).ToList(); }
        }

        /// <summary>
        /// Sends a line to every device in the chat.
        /// </summary>
        public void SendMessage(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            ChatPacket packet = NewPacket(ChatPacket.EnumMessageType.Text);
            packet.TextMsg = text;
            foreach (MiniDashboardLib.Service service in links.Keys.ToList())
            {
                Send(service, packet);
            }
            ChatLines.Add(new ChatLineEntry(packet.Originator, text, ChatEntryType.Local));
        }

        /// <summary>
        /// Adds a device invited into this chat: it gets the session id and the list of those
        /// taking part, and the others are told that it joined.
        /// </summary>
        public void AddParticipant(MiniDashboardLib.Service service, NodeViewModel dvm)
        {
            Join(service, dvm);
            Send(service, NewPacket(ChatPacket.EnumMessageType.ForwardSessionID));
            ChatPacket list = NewPacket(ChatPacket.EnumMessageType.AllParticipantsList);
            list.AllParticipants = Participants;
            Send(service, list);
            TellOthers(service, dvm, true);
            ChatLines.Add(new ChatLineEntry(null, dvm.DisplayName + " joined the chat.", ChatEntryType.System));
        }

        public void ServiceDisconnected(NodeViewModel disconnectedDevice)
        {
            foreach (MiniDashboardLib.Service service in links.Where(l => l.Value.Device.CCDeviceUID == disconnectedDevice.Device.CCDeviceUID).Select(l => l.Key).ToList())
            {
                links.Remove(service);
                TellOthers(service, disconnectedDevice, false);
            }
            UpdateParticipants();
            ChatLines.Add(new ChatLineEntry(null, disconnectedDevice.DisplayName + " left the chat.", ChatEntryType.System));
        }

        private void Join(MiniDashboardLib.Service service, NodeViewModel dvm)
        {
            links[service] = dvm;
            service.BytesReceived += (s, bytes) => Application.Current.Dispatcher.BeginInvoke(new Action(() => OnBytesReceived(s, bytes)));
            UpdateParticipants();
        }

        private void OnBytesReceived(MiniDashboardLib.Service from, byte[] bytes)
        {
            bool error = false;
            var packets = DiscreteChatPacketHelper.ConvertBytesIntoChatPackets(bytes, ref error);
            if (packets == null)
            {
                return;
            }
            foreach (ChatPacket packet in packets)
            {
                switch (packet.MessageType)
                {
                    case ChatPacket.EnumMessageType.ForwardSessionID:
                        SessionID = packet.SessionID;
                        Send(from, NewPacket(ChatPacket.EnumMessageType.SessionIDReceived));
                        HandshakeCompleteEvent?.Invoke();
                        break;
                    case ChatPacket.EnumMessageType.SessionIDReceived:
                        HandshakeCompleteEvent?.Invoke();
                        break;
                    case ChatPacket.EnumMessageType.Text:
                        ChatLines.Add(new ChatLineEntry(packet.Originator, packet.TextMsg, ChatEntryType.Remote));
                        PassOn(from, packet);
                        break;
                    case ChatPacket.EnumMessageType.System:
                        ChatLines.Add(new ChatLineEntry(null, packet.TextMsg, ChatEntryType.System));
                        PassOn(from, packet);
                        break;
                    case ChatPacket.EnumMessageType.DeviceJoinedLeftUpdate:
                        ChatLines.Add(new ChatLineEntry(null, packet.Originator + (packet.ParticipantCmd ? " joined the chat." : " left the chat."), ChatEntryType.System));
                        List<string> names = ParticipantNames;
                        if (packet.ParticipantCmd)
                        {
                            names.Add(packet.Originator);
                        }
                        else
                        {
                            names.Remove(packet.Originator);
                        }
                        Participants = string.Join("; ", names);
                        break;
                    case ChatPacket.EnumMessageType.AllParticipantsList:
                        Participants = packet.AllParticipants;
                        break;
                }
            }
        }

        /// <summary>
        /// The inviting side passes a line from one device on to the others.
        /// </summary>
        private void PassOn(MiniDashboardLib.Service from, ChatPacket packet)
        {
            foreach (MiniDashboardLib.Service service in links.Keys.Where(s => s != from).ToList())
            {
                Send(service, packet);
            }
        }

        private void TellOthers(MiniDashboardLib.Service about, NodeViewModel dvm, bool joined)
        {
            ChatPacket update = NewPacket(ChatPacket.EnumMessageType.DeviceJoinedLeftUpdate);
            update.ParticipantCmd = joined;
            update.ParticipantDeviceUid = dvm.Device.CCDeviceUID;
            update.Originator = dvm.DisplayName;
            PassOn(about, update);
        }

        private void UpdateParticipants()
        {
            Participants = string.Join("; ", new[] { App.PanLibrary.AdvertisedName }.Concat(links.Values.Select(d => d.DisplayName)));
        }

        private ChatPacket NewPacket(ChatPacket.EnumMessageType type)
        {
            return new ChatPacket
            {
                MessageType = type,
                SessionID = SessionID,
                MessageID = Guid.NewGuid(),
                Originator = App.PanLibrary.AdvertisedName,
                OriginatorUID = App.DataStore.LocalDevice.Device.CCDeviceUID
            };
        }

        private void Send(MiniDashboardLib.Service service, ChatPacket packet)
        {
            try
            {
                DiscreteChatPacketHelper.SendChatPacket(packet, service);
            }
            catch (System.IO.IOException ex)
            {
                App.LogException(ex);
            }
        }
    }
}
