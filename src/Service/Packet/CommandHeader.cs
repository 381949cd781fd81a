/*
 * A fixed 14-byte packet header made of little-endian fields in this order: magic (2 bytes),
 * version (2), command (2), flags (4) and the size of the following payload (4). ToBytes writes
 * these fields into a preallocated 14-byte array, and FromBytes reads them back in the same order.
 * FromBytes accepts the result only when the magic and version match this instance's values, and a
 * rejected header leaves the instance unchanged. The constructor clamps a negative payload size to
 * zero.
 */
using System.IO;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet
{
	internal class CommandHeader
	{
		private ushort magic = 0x4481;

		private const ushort packetVersion = 0xAB01;

		private ushort version = packetVersion;

		private PacketCommand command;

		public static ushort CurrentVersion => packetVersion;

		private PacketFlags flags;

		private int sizeOfNextPacket;

		/// <summary>
		/// Must equal the sum of the field widths, 2+2+2+4+4 = 14. ToBytes writes into a
		/// MemoryStream over an array of exactly this size, so an added field would overflow that
		/// fixed buffer.
		/// </summary>
		private const ushort sizeOfThisPacket = 14;

		public CommandHeader()
		{
		}

		public CommandHeader(PacketCommand command, PacketFlags flags, int sizeOfNextPacket)
		{
			this.command = command;
			this.flags = flags;

			// Cannot be less than 0
			if (sizeOfNextPacket < 0)
				sizeOfNextPacket = 0;
			this.sizeOfNextPacket = sizeOfNextPacket;
		}

		public static ushort PacketSizeInBytes => sizeOfThisPacket;

		#region Getters

		public ushort MagicNumber => magic;
		public PacketCommand Command => command;
		public ushort Version => version;
		public PacketFlags Flags => flags;
		public int SizeOfNextPacket => sizeOfNextPacket;

		#endregion

		#region Methods
		
		/// <summary>
		/// Only the first 14 bytes are read, and any bytes after the header are ignored.
		/// </summary>
		public bool FromBytes(byte[] packet)
		{
			// Must have enough bytes
			if (packet.Length < PacketSizeInBytes)
				return false;

			ushort tMagic;
			PacketCommand tCommand;
			ushort tVersion;
			PacketFlags tFlags;
			int tSizeOfNextPacket;

			// Convert the array of bytes into the object
			
			using (MemoryStream ms = new MemoryStream(packet))
			{
				using (BinaryReader reader = new BinaryReader(ms))
				{
					// The read order and widths must mirror ToBytes exactly, or every later field
					// shifts.
					tMagic = reader.ReadUInt16();
					tVersion = reader.ReadUInt16();
					tCommand = (PacketCommand)reader.ReadUInt16();
					tFlags = (PacketFlags)reader.ReadUInt32();
					tSizeOfNextPacket = reader.ReadInt32();
				}
			}

			// Check the magic number
			if (tMagic != MagicNumber)
				return false;
			
			// Check the packet version
			if (tVersion != Version)
				return false;

			// Assign the now valid attributes
			command = tCommand;
			flags = tFlags;
			sizeOfNextPacket = tSizeOfNextPacket;
			version = tVersion;

			return true;
		}

		public byte[] ToBytes()
		{
			byte[] header = new byte[PacketSizeInBytes];

			using (MemoryStream ms = new MemoryStream(header))
			{
				using (BinaryWriter writer = new BinaryWriter(ms))
				{
					writer.Write(MagicNumber);
					writer.Write(Version);
					writer.Write((ushort)Command);
					writer.Write((uint)Flags);
					writer.Write(SizeOfNextPacket);
				}
			}

			return header;
		}

		#endregion

		#region Overrides

		public override string ToString()
		{
			return string.Format("CommandHeader -- Version = {0}  Command = {1}  Flags = {2}  SizeOfNextPacket = {3}",
				Version,
				Command,
				Flags,
				SizeOfNextPacket);
		}

		#endregion
	}
}
