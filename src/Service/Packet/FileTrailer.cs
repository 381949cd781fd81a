/*
 * Holds a SHA-256 digest sent as a trailer packet. ToBytes prefixes the 32-byte digest with a
 * CommandHeader of command FileTrailerPacket and payload size 32, giving a 46-byte packet.
 * FromBytes instead takes an already parsed header and the payload bytes separately. The
 * constructor and the Sha256 getter copy the array, so callers never share the stored buffer.
 */
using System;
using System.IO;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet
{
	internal class FileTrailer
	{
		/// <summary>
		/// Stays null until the constructor with a digest or a successful FromBytes sets it.
		/// </summary>
		private byte[] sha256 = null;

		private const ushort baseSizeOfThisPacket = 32;

		public FileTrailer()
		{
		}

		public FileTrailer(byte[] sha256)
		{
			this.sha256 = new byte[sha256.Length];
			Array.Copy(sha256, this.sha256, sha256.Length);
		}

		public byte[] Sha256
		{
			get
			{
				byte[] temp = new Byte[sha256.Length];
				Array.Copy(sha256, temp, sha256.Length);
				return temp;
			}
		}

		/// <summary>
		/// The command, a minimum length of 32 bytes and the header version are all checked before
		/// anything is read, and any failed check returns false with the stored digest unchanged.
		/// </summary>
		public bool FromBytes(CommandHeader ch, byte[] packet)
		{
			// Check the correct header
			if (ch.Command != PacketCommand.FileTrailerPacket)
				return false;

			// Must have enough bytes
			if (packet.Length < baseSizeOfThisPacket)
				return false;

			// Check the packet version
			if (ch.Version != CommandHeader.CurrentVersion)
				return false;

			// Convert the array of bytes into the object
			byte[] tempSha2 = null;
			using (MemoryStream ms = new MemoryStream(packet))
			{
				using (BinaryReader reader = new BinaryReader(ms))
				{

					// Only the first 32 bytes are taken, and any bytes after them are ignored.
					tempSha2 = reader.ReadBytes(baseSizeOfThisPacket);
				}
			}

			sha256 = new byte[baseSizeOfThisPacket];
			Array.Copy(tempSha2, sha256, tempSha2.Length);
			return true;
		}

		public Byte[] ToBytes()
		{
			// Convert to an array of bytes
			byte[] ft = new Byte[baseSizeOfThisPacket];
			using (MemoryStream ms = new MemoryStream(ft))
			{
				using (BinaryWriter writer = new BinaryWriter(ms))
				{
					// The digest must be at most 32 bytes, because a longer one overflows the
					// fixed buffer. A shorter one leaves trailing zero bytes.
					writer.Write(sha256);
				}
			}

			// Add the command packet
			CommandHeader cp = new CommandHeader(PacketCommand.FileTrailerPacket, PacketFlags.None, ft.Length);
			Byte[] cpbuf = cp.ToBytes();
			Byte[] packet = new Byte[cpbuf.Length + ft.Length];
			cpbuf.CopyTo(packet, 0);
			ft.CopyTo(packet, cpbuf.Length);

			return packet;
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			byte[] sha = Sha256;

			foreach (byte b in sha)
			{
				sb.AppendFormat("{0:x2}", b);
			}

			return string.Format("FileTrailerPacket -- Sha256 = {0}",
				sb.ToString());

		}
	}
}
