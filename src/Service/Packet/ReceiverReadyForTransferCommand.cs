using System;
using System.Linq;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet
{
    /// <summary>
    /// The packet constructed from the peer if a peer has ready to receive file and the packet is named RECEIVER READY FOR TRANSFER COMMAND in the Transfer Protocol.
    /// </summary>
    internal class ReceiverReadyForTransferCommand
    {
        /// <summary>
        /// The command has no payload, so the packet is only the command header and the length
        /// check always passes.
        /// </summary>
        private const ushort sizeOfThisPacket = 0;

        /// <summary>
        /// The RECEIVER READY FOR TRANSFER COMMAND packet constructor.
        /// </summary>
        public ReceiverReadyForTransferCommand()
        {
        }

        /// <summary>
        /// Construct RECEIVER READY FOR TRANSFER COMMAND packet from an array of bytes.
        /// </summary>
        /// <param name="packet">Incoming packet to parse</param>
        public bool FromBytes(CommandHeader ch, byte[] packet)
        {
            // Checks run in order of command, length, then version; the first mismatch rejects the
            // packet and leaves nothing parsed.
            if (ch.Command != PacketCommand.ReceiverReadyForTransferCommand)
            {
                return false;
            }

            // With a size of zero, any array passes, but a null packet would throw here.
            if (packet.Length < sizeOfThisPacket)
            {
                return false;
            }

            if (ch.Version != CommandHeader.CurrentVersion)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Convert a RECEIVER READY FOR TRANSFER COMMAND packet into an array of bytes
        /// </summary>
        /// <returns>Transfer packet as an array of bytes</returns>
        public byte[] ToBytes()
        {
            // The header declares a payload length of zero, so the returned bytes are exactly the
            // serialized header.
            CommandHeader ch = new CommandHeader(PacketCommand.ReceiverReadyForTransferCommand, PacketFlags.None, sizeOfThisPacket);
            byte[] commandHeaderBytes = ch.ToBytes();

            return commandHeaderBytes;
        }

        /// <summary>
        /// Output a human-readable string of packet contents
        /// </summary>
        /// <returns>Packet contents</returns>
        public override string ToString()
        {
            return "ReceiverReadyForTransferCommand";
        }
    }
}
