/*
 * A serializable chat message carrying session, sender, text and participant fields. ToBytes turns
 * the whole object into a BinaryFormatter byte array and FromBytes decodes such an array, then
 * copies each field onto the current instance. Decoding goes through ChatPacketBinder, which
 * resolves only the listed type names and throws for any other. Both methods log exceptions
 * through App.LogException and report failure by returning null or false instead of throwing.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service
{
	[Serializable]
	public class ChatPacket
	{
		public enum EnumMessageType : long
		{
			Text = 0,
			System = 1,
			ForwardSessionID = 2,
			SessionIDReceived = 3,
			DeviceJoinedLeftUpdate = 4,
			AllParticipantsList = 5
		}

		#region public Attributes Properties

		public Guid SessionID { get; set; }
		public ChatPacket.EnumMessageType MessageType { get; set; }
		public Guid MessageID { get; set; }
		public string Originator { get; set; }
		public string OriginatorUID { get; set; }
		public string TextMsg { get; set; }

		public bool ParticipantCmd { get; set; }
		public string ParticipantDeviceUid { get; set; }
		public string AllParticipants { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns null when serialization fails, so callers must check before using the result.
		/// </summary>
		public byte[] ToBytes()
		{
			try
			{
				MemoryStream ms = new MemoryStream();
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(ms, this);
				return ms.ToArray();
			}
			catch (Exception ex)
			{
				App.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// The fields of this instance are assigned only after the decode and cast both succeed. A
		/// rejected type or a root object that is not a ChatPacket returns false and leaves the
		/// current values untouched.
		/// </summary>
		public bool FromBytes(byte[] bytes)
		{
			try
			{
				MemoryStream ms = new MemoryStream(bytes);
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Binder = new ChatPacketBinder();
				ChatPacket p = (ChatPacket)formatter.Deserialize(ms);

				this.AllParticipants = p.AllParticipants;
				this.MessageID = p.MessageID;
				this.MessageType = p.MessageType;
				this.Originator = p.Originator;
				this.OriginatorUID = p.OriginatorUID;
				this.ParticipantCmd = p.ParticipantCmd;
				this.ParticipantDeviceUid = p.ParticipantDeviceUid;
				this.SessionID = p.SessionID;
				this.TextMsg = p.TextMsg;

				return true;
			}
			catch (Exception ex)
			{
				App.LogException(ex);
				return false;
			}
		}

		#endregion
	}

	// Restricts deserialization of received chat data to the expected types
	internal sealed class ChatPacketBinder : SerializationBinder
	{
		private static readonly Type[] allowedTypes =
		{
			typeof(ChatPacket),
			typeof(ChatPacket.EnumMessageType),
			typeof(DiscreteChatPacket),
			typeof(Guid)
		};

		public override Type BindToType(string assemblyName, string typeName)
		{
			foreach (Type type in allowedTypes)
			{
				// Only the full type name is compared and assemblyName is ignored, so a listed
				// name from any assembly binds to the local type.
				if (type.FullName == typeName)
					return type;
			}

			throw new SerializationException("Unexpected type in chat packet: " + typeName);
		}
	}
}
