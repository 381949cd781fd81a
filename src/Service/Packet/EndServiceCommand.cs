using System;
using System.IO;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet
{
    /// <summary>
    /// Requests from Commander to Client to stop a service
    /// </summary>
    class EndServiceCommand
    {
        #region Constants
        /// <summary>
        /// The body is only the 2-byte service type.
        /// </summary>
        const ushort sizeOfThisPacket = 2;             // try to do UInt16 for this constant; but if you need a ushort instead that's ok
        #endregion




        #region Constructors
        public EndServiceCommand() {}
        public EndServiceCommand(ServiceType type)
        {
            this.serviceType = type;
        }
        #endregion



        #region Members
        ServiceType serviceType;
        #endregion


        #region Properties
        public ServiceType ServiceType
        {
            get
            {
                return serviceType;
            }
            set
            {
                serviceType = value;
            }
        }
        #endregion


        #region Methods
        /// <summary>
        /// Fills in this packet object from the given complete packet data buffer.
        /// This packet data (byte buffer) must contain the Packet Header as the first part of its data.
        /// </summary>
        /// <param name="ch">the packet header to compare against the packet header in the packets byte buffer</param>
        /// <param name="packet">the actual packet byte buffer to be decoded into this packet</param>
        /// <returns>true if packet processing was successful, false otherwise</returns>
        public bool FromBytes(CommandHeader ch, byte[] packet)
        {
            // Same checks and order as StartServiceCommand: command, length, then version. On
            // failure the object is left unchanged.
            if (ch.Command != PacketCommand.EndServiceCommand)
            {
                return false;
            }

            // The length is compared in bytes against the 2-byte body.
            if (packet.Length < sizeOfThisPacket)
            {
                return false;
            }

            if (ch.Version != CommandHeader.CurrentVersion)
            {
                return false;
            }


            ServiceType stype;
            using (MemoryStream mr = new MemoryStream(packet))
            {
                using (BinaryReader br = new BinaryReader(mr))
                {
                    // Reads the first two bytes of packet as a little-endian UInt16. The cast
                    // accepts any value, defined ServiceType member or not.
                    stype = (ServiceType)br.ReadUInt16();
                }
            }

            this.serviceType = stype;
            return true;
        }

        /// <summary>
        /// returns this packet as a fully encoded packet byte buffer.
        /// </summary>
        /// <returns>a byte buffer that is fully encoded and ready to transmit</returns>
        public byte[] ToBytes()
        {
            // generate command header
            CommandHeader ch = new CommandHeader(PacketCommand.EndServiceCommand, PacketFlags.None, sizeOfThisPacket);
            byte[] headerBuf = ch.ToBytes();

            // build up this packet buffer
            byte[] tmpBuf = new byte[sizeOfThisPacket];
            using (MemoryStream stream = new MemoryStream(tmpBuf))
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // Fills the 2-byte buffer exactly.
                    writer.Write((ushort)ServiceType);
                }
            }

            // The header comes first, then the two body bytes.
            byte[] outBuf = new byte[headerBuf.Length + tmpBuf.Length];

            headerBuf.CopyTo(outBuf, 0);
            tmpBuf.CopyTo(outBuf, headerBuf.Length);

            return outBuf;
        }

        public override string ToString()
        {
            return String.Format("EndServiceCommand -- ServiceType = {0}", ServiceType);
        }
        #endregion
    }
}
