/*
 * Describes a whole package, giving its number of files and their combined byte count, and
 * converts it to and from its wire form. That form is a PackageHeaderPacket CommandHeader followed
 * by a fixed 12-byte body. FromBytes is given an already parsed header and the bytes after it,
 * while ToBytes builds the header itself with the fixed size.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet
{
    class PackageHeader
    {
        /// <summary>
        /// The body length in both directions: a 4-byte file count followed by an 8-byte byte
        /// total, written little-endian by BinaryWriter.
        /// </summary>
        const UInt16 sizeOfThisPacket = 12;     // sizeof(uint32) + sizeof(uint64) = 12

        UInt32 totalFilesInPackage;
        UInt64 totalBytesInPackage;

        // -------------------------------------------------------------------
        public PackageHeader()
        {
        }

        /// <summary>
        /// totalFiles is a UInt16 widened into the 32-bit field, so this constructor cannot set
        /// counts above 65535. Only FromBytes can load larger values.
        /// </summary>
        public PackageHeader( UInt16 totalFiles, UInt64 totalBytesInFiles )
        {
            totalFilesInPackage = totalFiles;
            totalBytesInPackage = totalBytesInFiles;
        }


        // -------------------------------------------------------------------
        public UInt32 TotalFilesInPackage { get { return totalFilesInPackage; } }

        public UInt64 TotalBytesInPackage { get { return totalBytesInPackage; } }


        // -------------------------------------------------------------------
        public bool FromBytes( CommandHeader ch, byte[] packet )
        {
            if ( ch.Command != PacketCommand.PackageHeaderPacket ) return false;
            if ( packet.Length < sizeOfThisPacket ) return false;
            // Any failed check returns false and leaves both fields unchanged. The header's
            // SizeOfNextPacket is never compared, only the array length.
            if ( ch.Version != CommandHeader.CurrentVersion ) return false;

            UInt32 tf;
            UInt64 tb;

            using ( MemoryStream ms = new MemoryStream( packet ) )
            {
                using ( BinaryReader br = new BinaryReader( ms ) )
                {
                    tf = br.ReadUInt32();
                    // Only the first 12 bytes are read, and any further bytes in packet are
                    // ignored.
                    tb = br.ReadUInt64();
                }
            }

            totalFilesInPackage = tf;
            totalBytesInPackage = tb;

            return true;
        }

        // -------------------------------------------------------------------
        public byte[] ToBytes()
        {
            // The header always declares the fixed 12-byte body, whatever the field values.
            CommandHeader ch = new CommandHeader( PacketCommand.PackageHeaderPacket, PacketFlags.None, sizeOfThisPacket );
            byte[] result = ch.ToBytes();

            byte[] toAppend = new byte[sizeOfThisPacket];
            using ( MemoryStream ms = new MemoryStream( toAppend ) )
            {
                using ( BinaryWriter bw = new BinaryWriter( ms ) )
                {
                    bw.Write( TotalFilesInPackage );
                    bw.Write( TotalBytesInPackage );
                }
            }

            // The result is the header bytes followed by the 12 body bytes, so its length is the
            // header's length plus 12.
            byte[] amalgamation = new byte[result.Length + toAppend.Length];
            result.CopyTo( amalgamation, 0 );
            toAppend.CopyTo( amalgamation, result.Length );

            return amalgamation;
        }

        // -------------------------------------------------------------------
        public override string ToString()
        {
            return string.Format( "PackageHeaderPacket -- TotalFiles = {0}  TotalBytesInFiles = {1}", TotalFilesInPackage, TotalBytesInPackage );
        }
    }
}
