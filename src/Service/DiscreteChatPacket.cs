using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service
{
	/// <summary>
	/// One fragment of a serialized ChatPacket. CurrentDiscretePacket is the zero-based index
	/// within ExpectedDiscretePackets.
	/// </summary>
	[Serializable]
	public class DiscreteChatPacket
	{
		public System.Guid MessageID { get; set; }
		public int ExpectedDiscretePackets { get; set; }
		public int CurrentDiscretePacket { get; set; }
		public byte[] PayLoad { get; set; }
	}

	public class DiscreteChatPacketHelper
	{
		#region private members

		/// <summary>
		/// Static and shared by every call. Fragments of an incomplete message stay here until the
		/// rest of their MessageID arrives.
		/// </summary>
		private static Collection<DiscreteChatPacket> _discretePacketsReceivedCollection =
												new Collection<DiscreteChatPacket>();

		private static int MAX_PAYLOAD_SIZE = 1500;

		// Used to ignore bogus input byte stream
		private static string CHAT_PACKET_HEADER = "ChatPacket";

		#endregion

		#region public Methods

		public static void SendChatPacket(ChatPacket packet, MiniDashboardLib.Service chatService)
		{
			// Serialize the chatpacket into a byte stream
			byte[] bufToSend = packet.ToBytes();

			if (bufToSend != null)
			{
				// Collect the buffers to send as discrete packets
				Collection<Byte[]> bufCollection = new Collection<byte[]>();
				// The whole serialized packet is the only entry, so each message goes out as one
				// fragment with ExpectedDiscretePackets of 1.
				bufCollection.Add(bufToSend);

				// iterate through the collection and send it via chatService
				for (int i = 0; i < bufCollection.Count; i++)
				{
					// Create a discrete packet
					DiscreteChatPacket discretePacketToSend = new DiscreteChatPacket();
					discretePacketToSend.MessageID = packet.MessageID;
					discretePacketToSend.ExpectedDiscretePackets = bufCollection.Count;
					discretePacketToSend.CurrentDiscretePacket = i;
					discretePacketToSend.PayLoad = bufCollection[i];

					// Serialize it
					MemoryStream ms = new MemoryStream();
					BinaryFormatter formatter = new BinaryFormatter();
					formatter.Serialize(ms, discretePacketToSend);

					// Create a preamble
					MemoryStream ms1 = new MemoryStream();
					// Frame layout: a length-prefixed UTF-16 header, then an 8-byte length, then
					// the serialized fragment. "ChatPacket" takes a 1-byte prefix plus 20 bytes,
					// so the payload starts at offset 29. The reader must use the same encoding.
					BinaryWriter bw = new BinaryWriter(ms1, System.Text.Encoding.Unicode);
					bw.Write(CHAT_PACKET_HEADER);
					bw.Write(ms.Length);
					bw.Write(ms.ToArray());

					// finally send it
					chatService.SendBytes(ms1.ToArray());
				}
			}
		}

		/// <summary>
		/// Returns null on a header mismatch, otherwise the packets decoded before parsing stopped.
		/// errorEncountered is only ever set to true, so the caller must initialise it.
		/// </summary>
		public static Collection<ChatPacket> ConvertBytesIntoChatPackets(byte[] bytes, ref bool errorEncountered)
		{
			Collection<ChatPacket> packetList = new Collection<ChatPacket>();

			MemoryStream ms = new MemoryStream(bytes);
			BinaryReader br = new BinaryReader(ms, System.Text.Encoding.Unicode);

			try
			{
				// There may be concatenated packets ... so iterate thru ...
				do
				{
					// read the header
					string header = br.ReadString();

					// Returning null here discards packets already decoded from earlier frames in
					// the same buffer.
					if (header != CHAT_PACKET_HEADER)
					{
						Log.WriteToLog("ChatPacket::ConvertBytesIntoChatPackets - Received bogus chat packet ... ignoring it.",
							MiniDashboardLib.Enum_LogEntrySeverity.LogError);
						return null;
					}

					// read the length of the "DiscreteChatPacket"
					long length = br.ReadInt64();

					// The length must fit within the bytes that remain in the stream
					if (length < 0 || length > ms.Length - ms.Position)
					{
						Log.WriteToLog("ChatPacket::ConvertBytesIntoChatPackets - Received chat packet with invalid length ... ignoring it.",
							MiniDashboardLib.Enum_LogEntrySeverity.LogError);
						return packetList;
					}

					// Read the DiscreteChatPacket
					byte[] tempBytes = br.ReadBytes((int)length);

					// Convert it into DiscreteChatPacket
					MemoryStream ms1 = new MemoryStream(tempBytes);
					BinaryFormatter formatter1 = new BinaryFormatter();
					formatter1.Binder = new ChatPacketBinder();

					DiscreteChatPacket discretePacket = null;
					try
					{
						discretePacket = (DiscreteChatPacket)formatter1.Deserialize(ms1);
					}
					catch (SerializationException ser_ex)
					{
						App.LogException(ser_ex);
						return packetList;
					}

					// Verify that all the discrete packets have been received
					ChatPacket packet = HaveAllDiscretePacketsBeenReceived(discretePacket, ref errorEncountered);

					if (packet != null)
						packetList.Add(packet);
				} while (br.PeekChar() != -1);
			}
			catch (EndOfStreamException)
			{
				// A buffer that ends inside a header or length is ignored like any other bogus packet.
				Log.WriteToLog("ChatPacket::ConvertBytesIntoChatPackets - Received truncated chat packet ... ignoring it.",
					MiniDashboardLib.Enum_LogEntrySeverity.LogError);
			}

			return packetList;
		}

		#endregion

		#region private methods

		/// <summary>
		/// A single-fragment message is converted directly and never enters the shared store. Other
		/// fragments are stored and counted by MessageID.
		/// </summary>
		private static ChatPacket HaveAllDiscretePacketsBeenReceived(DiscreteChatPacket discretePacket, 
			ref bool errorEncountered)
		{
			if (discretePacket.ExpectedDiscretePackets == 1)
				return ConvertBytesToChatPacket(discretePacket.PayLoad, ref errorEncountered);

			// Add it to the collection
			_discretePacketsReceivedCollection.Add(discretePacket);

			// With each packet, check the number of packets received
			int count = 0;
			foreach (DiscreteChatPacket packet in _discretePacketsReceivedCollection)
			{
				if (packet.MessageID == discretePacket.MessageID)
					count++;
			}

			// if it matches the expected, then reconstitute the ChatPacket
			if (discretePacket.ExpectedDiscretePackets == count)
			{
				return ReconstituteChatPacket(discretePacket, ref errorEncountered);
			}

			return null;
		}

		/// <summary>
		/// The buffer size is the sum of all stored fragments for this MessageID. Bytes are copied
		/// in index order 0..Expected-1, taking the first match for each index.
		/// </summary>
		private static ChatPacket ReconstituteChatPacket(DiscreteChatPacket discretePacket, ref bool errorEncountered)
		{
			int fullChatPacketLength = 0;

			foreach (DiscreteChatPacket packet in _discretePacketsReceivedCollection)
			{
				if (packet.MessageID == discretePacket.MessageID)
					fullChatPacketLength += packet.PayLoad.Length;			
			}

			// Create a byte array to hold the entire chat packet
			int offset = 0;
			byte[] chatPacketBytes = new byte[fullChatPacketLength];

			// Iterate through the packets and copy the bytes into the allocated Array
			for (int i = 0; i < discretePacket.ExpectedDiscretePackets; i++)
			{
				foreach (DiscreteChatPacket packet in _discretePacketsReceivedCollection)
				{
					if (packet.MessageID == discretePacket.MessageID && packet.CurrentDiscretePacket == i)
					{
						// Copy it
						Buffer.BlockCopy(packet.PayLoad, 0, chatPacketBytes, offset, packet.PayLoad.Length);
						offset += packet.PayLoad.Length;
						break;
					}
				}
			}

			// Clean up any extraneous packets with the same MessageID
			for (int j = _discretePacketsReceivedCollection.Count - 1; j >= 0; j--)
			{
				if (_discretePacketsReceivedCollection[j].MessageID == discretePacket.MessageID)
					_discretePacketsReceivedCollection.RemoveAt(j);
			}

			return ConvertBytesToChatPacket(chatPacketBytes, ref errorEncountered);
		}

		private static ChatPacket ConvertBytesToChatPacket(byte[] chatPacketBytes, ref bool errorEncountered)
		{
			// The flag is only ever raised here, so a failure stays reported when a later packet
			// in the same buffer succeeds, and the failed packet is not handed on.
			ChatPacket chatPacket = new ChatPacket();
			bool r = chatPacket.FromBytes(chatPacketBytes);
			if (!r)
				errorEncountered = true;
			return r ? chatPacket : null;
		}

		#endregion
	}
}
