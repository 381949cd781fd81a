/*
 * Carries one numbered chunk of bytes and converts it to and from its wire form. That form is a
 * BlockPacket CommandHeader followed by a two-byte block number and the payload. ToBytes builds
 * the header itself from the body length. FromBytes is given an already parsed header plus the
 * bytes after it, and uses the header's SizeOfNextPacket to decide how many payload bytes to take.
 * The payload is copied on the way in and on the way out, so callers never share the array held
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet
{
    class DataBlock
    {
        const UInt16 baseSizeOfThisPacket = 2;      // sizeof(UInt16) = 2; payload can be 0 bytes

        UInt16      blockNumber;
        /// <summary>
        /// Null after the parameterless constructor until FromBytes succeeds, so Payload, ToBytes
        /// and ToString need one of those first.
        /// </summary>
        byte[]      payload;

        // -------------------------------------------------------------------
        public DataBlock()
        {
        }

        public DataBlock( UInt16 blockNumber, byte[] payload )
        {
            this.blockNumber = blockNumber;
            // A null payload argument throws here. A zero-length payload is allowed.
            this.payload = new byte[payload.Length];
            payload.CopyTo( this.payload, 0 );
        }


        // -------------------------------------------------------------------
        public UInt16 BlockNumber { get { return blockNumber; } }

        public byte[] Payload
        {
            get
            {
                // Each read of Payload allocates a fresh copy, so changes made to the returned
                // array are not seen here.
                byte[] p = new byte[payload.Length];
                payload.CopyTo( p, 0 );
                return p;
            }
        }


        // -------------------------------------------------------------------
        public bool FromBytes( CommandHeader ch, byte[] packet )
        {
            if ( ch.Command != PacketCommand.BlockPacket ) return false;
            if ( packet.Length < baseSizeOfThisPacket ) return false;
            // All checks run before anything is read, and any failure returns false with the
            // fields left as they were.
            if ( ch.Version != CommandHeader.CurrentVersion ) return false;

            UInt16 bn;
            byte[] pl;
            // For example, SizeOfNextPacket 6 gives a 4-byte payload. A count below zero or past
            // the bytes in the packet is refused.
            int sizeOfPayload = ch.SizeOfNextPacket - baseSizeOfThisPacket;
            if ( sizeOfPayload < 0 || sizeOfPayload > packet.Length - baseSizeOfThisPacket ) return false;

            using ( MemoryStream ms = new MemoryStream( packet ) )
            {
                using ( BinaryReader br = new BinaryReader( ms ) )
                {
                    bn = br.ReadUInt16();
                    // Bytes of packet past the block number and payload are ignored. For example,
                    // with a 10-byte packet and SizeOfNextPacket 6, bytes 0–1 give the block
                    // number, bytes 2–5 give the payload, and bytes 6–9 are unused.
                    pl = br.ReadBytes( sizeOfPayload );
                }
            }

            // Both fields are set together, only after both reads have finished.
            blockNumber = bn;
            payload = pl;

            return true;
        }

        // -------------------------------------------------------------------
        public byte[] ToBytes()
        {
            // The body size is 2 plus the payload length, so a 3-byte payload gives 5.
            // BinaryWriter writes the block number little-endian.
            byte[] pl = new byte[baseSizeOfThisPacket + Payload.Length];

            using ( MemoryStream ms = new MemoryStream( pl ) )
            {
                using ( BinaryWriter bw = new BinaryWriter( ms ) )
                {
                    bw.Write( BlockNumber );
                    bw.Write( Payload );
                }
            }

            // The header is built after the body, so its size field equals pl.Length exactly.
            CommandHeader ch = new CommandHeader( PacketCommand.BlockPacket, PacketFlags.None, pl.Length );
            byte[] chb = ch.ToBytes();

            byte[] result = new byte[chb.Length + pl.Length];
            chb.CopyTo( result, 0 );
            pl.CopyTo( result, chb.Length );

            return result;
        }

        // -------------------------------------------------------------------
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat( "BlockPacket -- BlockNumber = {0}  Payload (0x) = ", BlockNumber );

            byte[] p = Payload;
            sb.Append( "(" );
            for ( int i = 0; i < p.GetLength( 0 ); i++ )
            {
                // Alignment 2 pads with spaces, not zeros, so 0x0A prints as " A".
                sb.AppendFormat( "{0,2:X}", p[i] );
                if ( i < p.GetLength( 0 ) - 1 ) sb.Append( " " );
            }
            sb.Append( ")" );

            return sb.ToString();
        }
    }
}
