using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet
{
    /// <summary>
    /// requests from Commander to the Device to start a service
    /// </summary>
    class StartServiceCommand
    {
        #region Machine Guid Constants
        const int guidLength = 36;
        #endregion

        #region Packet Constants
        /// <summary>
        /// The body is a 2-byte service type plus 36 GUID characters, 38 bytes, as long as each
        /// character encodes to one byte.
        /// </summary>
        const ushort sizeOfThisPacket = 2 + guidLength;             // try to do UInt16 for this constant; but if you need a ushort instead that's ok
        #endregion

        #region Reg Key Constants
        const string regMachineGuidLocation = "Software\\Microsoft\\Cryptography";
        const string regMachineGuidName = "MachineGuid";
        const uint HKEY_LOCAL_MACHINE = 0x80000002;
        const int KEY_QUERY_VALUE = 0x0001;
        const int KEY_WOW64_64KEY = 0x0100;
        const int KEY_WOW64_32KEY = 0x0200;

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern int RegOpenKeyEx(
            UIntPtr hKey,
            string subKey,
            uint options,
            int sam,
            out UIntPtr phkResult);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern int RegQueryValueEx(
            UIntPtr hKey,
            string lpValueName,
            int lpReserved,
            out uint lpType,
            StringBuilder lpData,
            ref int lpcbData);
        
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern int RegCloseKey(
            UIntPtr hKey);
        #endregion

        #region Members
        ServiceType serviceType;
        string machineGuid = string.Empty;
        #endregion


        #region Constructors
        public StartServiceCommand() {}
        public StartServiceCommand(ServiceType type)
        {
            this.serviceType = type;
            // Each construction with a type reads the registry again.
            this.machineGuid = GetMachineGuid();
        }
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

        public string MachineGuid
        {
            get
            {
                return machineGuid;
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
            // Checks run in order: command, length, then version. Any mismatch returns false and
            // leaves the object unchanged.
            if (ch.Command != PacketCommand.StartServiceCommand)
            {
                return false;
            }

            // The length is compared in bytes against the 38-byte body.
            if (packet.Length < sizeOfThisPacket)
            {
                return false;
            }

            if (ch.Version != CommandHeader.CurrentVersion)
            {
                return false;
            }


            ServiceType stype;
            char[] text;
            using (MemoryStream mr = new MemoryStream(packet))
            {
                using (BinaryReader br = new BinaryReader(mr))
                {
                    // Reads from offset 0 of packet: a little-endian UInt16, then 36 characters
                    // decoded with BinaryReader's default UTF-8.
                    stype = (ServiceType)br.ReadUInt16();
                    text = br.ReadChars(guidLength);
                }
            }

            this.serviceType = stype;

            StringBuilder sb = new StringBuilder();
            sb.Append(text);
            this.machineGuid = sb.ToString();
            return true;
        }

        /// <summary>
        /// returns this packet as a fully encoded packet byte buffer.
        /// </summary>
        /// <returns>a byte buffer that is fully encoded and ready to transmit</returns>
        public byte[] ToBytes()
        {
            // generate command header
            CommandHeader ch = new CommandHeader(PacketCommand.StartServiceCommand, PacketFlags.None, sizeOfThisPacket);
            byte[] headerBuf = ch.ToBytes();

            char[] cg = new char[guidLength];
            // MachineGuid must hold at least 36 characters, or CopyTo throws. Characters past 36
            // are not sent.
            this.MachineGuid.CopyTo(0, cg, 0, guidLength);

            // build up this packet buffer
            byte[] tmpBuf = new byte[sizeOfThisPacket];
            using (MemoryStream stream = new MemoryStream(tmpBuf))
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    writer.Write((ushort)ServiceType);
                    // Chars are written as UTF-8 into a fixed 38-byte stream that cannot grow. A
                    // character needing more than one byte makes Write throw.
                    writer.Write(cg);
                }
            }

            // The output is the header bytes followed directly by the body.
            byte[] outBuf = new byte[headerBuf.Length + tmpBuf.Length];

            headerBuf.CopyTo(outBuf, 0);
            tmpBuf.CopyTo(outBuf, headerBuf.Length);

            return outBuf;
        }

        public override string ToString()
        {
            return String.Format("StartServiceCommand -- ServiceType = {0}  MachineGuid = {1}", ServiceType, MachineGuid);
        }

        /// <summary>
        /// KEY_WOW64_64KEY makes a 32-bit process on 64-bit Windows read the 64-bit registry view.
        /// </summary>
        string GetMachineGuid()
        {
            // Returned unchanged when the key or value can't be read, so the result always has the
            // 36 characters ToBytes copies.
            string machineGuid = "00000000-0000-0000-0000-000000000000";
            UIntPtr result = (UIntPtr)0;
            int err = RegOpenKeyEx((UIntPtr)HKEY_LOCAL_MACHINE, regMachineGuidLocation, 0, KEY_QUERY_VALUE | KEY_WOW64_64KEY, out result);
            if (0 == err)
            {
                uint dataType;
                StringBuilder sb = new StringBuilder(256);
                // lpcbData counts bytes. 256 bytes hold 128 UTF-16 characters, room for a
                // 36-character GUID and its terminator.
                int bufSize = sb.Capacity;
                err = RegQueryValueEx(result, regMachineGuidName, 0, out dataType, sb, ref bufSize);
                if (0 == err)
                {
                    machineGuid = sb.ToString();
                }
                // The key is closed only on this path, since result holds a handle only after a
                // successful open.
                RegCloseKey(result);
            }

            return machineGuid;
        }
        #endregion
    }
}
