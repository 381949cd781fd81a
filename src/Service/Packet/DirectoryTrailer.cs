namespace Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// The DirectoryTrailer Packet Class
    /// </summary>
    internal class DirectoryTrailer
    {
        /// <summary>
        /// Size of the fixed fields of the packet
        /// </summary>
        private const ushort baseSizeOfThisPacket = 32;                // must be modified if new fields are added to packet

        /// <summary>
        /// Packet class members
        /// </summary>
        private long creationTimeInUtc;
        private long lastAccessTimeInUtc;
        private long lastWriteTimeInUtc;
        private ulong dirAttributes;        // originally used System.IO.FileAttributes, but can't marshal a .NET Enum
        private string relativeDirPath;

        /// <summary>
        /// Initializes a new instance of the DirectoryTrailer class.
        /// </summary>
        public DirectoryTrailer()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DirectoryTrailer class.
        /// </summary>
        /// <param name="absoluteDirPath">The absolute path of the directory</param>
        /// <param name="relativeDirPath">The relative path of the directory</param>
        public DirectoryTrailer(string absoluteDirPath, string relativeDirPath)
        {
            // Times are stored as DateTime.ToBinary values, which keep the Kind, so the getters
            // can restore them with FromBinary.
            this.creationTimeInUtc = File.GetCreationTimeUtc(absoluteDirPath).ToBinary();
            this.lastAccessTimeInUtc = File.GetLastAccessTimeUtc(absoluteDirPath).ToBinary();
            this.lastWriteTimeInUtc = File.GetLastWriteTimeUtc(absoluteDirPath).ToBinary();
            // The FileAttributes flags are widened to ulong so the field has a fixed 8-byte size
            // on the wire.
            this.dirAttributes = (ulong)File.GetAttributes(absoluteDirPath);
            this.relativeDirPath = relativeDirPath;
        }

        /// <summary>
        /// Gets the Directory
        /// </summary>
        public string Directory
        {
            get
            {
                return this.relativeDirPath;
            }
        }

        /// <summary>
        /// Gets the attributes
        /// </summary>
        public FileAttributes Attributes
        {
            get
            {
                return (FileAttributes)(this.dirAttributes);
            }
        }

        /// <summary>
        /// Gets the CreationTimeInUtc
        /// </summary>
        public DateTime CreationTimeInUtc
        {
            get
            {
                return DateTime.FromBinary(this.creationTimeInUtc);
            }
        }

        /// <summary>
        /// Gets the LastAccessTimeInUtc
        /// </summary>
        public DateTime LastAccessTimeInUtc
        {
            get
            {
                return DateTime.FromBinary(this.lastAccessTimeInUtc);
            }
        }

        /// <summary>
        /// Gets the LastWriteTimeInUtc
        /// </summary>
        public DateTime LastWriteTimeInUtc
        {
            get
            {
                return DateTime.FromBinary(this.lastWriteTimeInUtc);
            }
        }

        /// <summary>
        /// Populates the datamember fields from a byte array.
        /// </summary>
        /// <param name="ch">The command header of the packet</param>
        /// <param name="packet">The DirectoryTrailerPacket from which to read</param>
        /// <returns>A value indicating whether the action was valid.</returns>
        public bool FromBytes(CommandHeader ch, byte[] packet)
        {
            // check for valid packet & build
            if (ch.Command != PacketCommand.DirectoryTrailerPacket)
            {
                return false;
            }

            // Reading the four 8-byte fixed fields needs at least 32 bytes; a shorter buffer would
            // throw in ReadInt64.
            if (packet.Length < baseSizeOfThisPacket)
            {
                return false;
            }
            
            // Only packets built with the same header version are read, since the layout below is
            // fixed for it.
            if (ch.Version != CommandHeader.CurrentVersion)
            {
                return false;
            }

            // copy packet contents into datamembers
            long creationTimeInUtc;
            long lastAccessTimeInUtc;
            long lastWriteTimeInUtc;
            ulong dirAttributes;
            char[] relativeDirPathChars;

            // SizeOfNextPacket from the header is the full payload length, so the path byte count
            // is that minus the 32 fixed bytes. It is rejected when negative or longer than what
            // the buffer actually holds past the fixed fields.
            int additionalBytesInDirPath = ch.SizeOfNextPacket - DirectoryTrailer.baseSizeOfThisPacket;
            if (additionalBytesInDirPath < 0 || additionalBytesInDirPath > packet.Length - DirectoryTrailer.baseSizeOfThisPacket)
            {
                return false;
            }

            // An odd byte count drops its last byte, e.g. 32 + 21 bytes gives 10 characters.
            int dirPathLengthInChars = additionalBytesInDirPath / 2;       // Unicode takes 2 bytes per character

            using (MemoryStream memStream = new MemoryStream(packet))
            {
                using (BinaryReader reader = new BinaryReader(memStream, Encoding.Unicode))
                {
                    creationTimeInUtc = reader.ReadInt64();
                    lastAccessTimeInUtc = reader.ReadInt64();
                    lastWriteTimeInUtc = reader.ReadInt64();
                    dirAttributes = reader.ReadUInt64();
                    // ReadChars decodes two bytes per character (UTF-16), as ToBytes writes them.
                    relativeDirPathChars = reader.ReadChars(dirPathLengthInChars);
                }
            }

            StringBuilder dirPath = new StringBuilder();
            dirPath.Append(relativeDirPathChars);
            string receivedDirPath = dirPath.ToString();

            // A relative path with a ".." segment could point outside the receiving folder, so the
            // whole packet is refused and no field is changed.
            if (ContainsParentSegment(receivedDirPath))
            {
                return false;
            }

            // Fields are assigned only after every check has passed, so a rejected packet leaves
            // the previous values intact.
            this.creationTimeInUtc = creationTimeInUtc;
            this.lastAccessTimeInUtc = lastAccessTimeInUtc;
            this.lastWriteTimeInUtc = lastWriteTimeInUtc;
            this.dirAttributes = dirAttributes;
            this.relativeDirPath = receivedDirPath;

            return true;
        }

        /// <summary>
        /// Determines whether a path contains a parent directory segment.
        /// </summary>
        /// <param name="path">The path to inspect</param>
        /// <returns>True if any segment of the path is "..".</returns>
        private static bool ContainsParentSegment(string path)
        {
            // Both separator forms are split on, so "a/../b" and "a\..\b" are both caught.
            foreach (string segment in path.Split(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }))
            {
                // Trimming also catches segments such as " .. " padded with whitespace.
                if (segment.Trim() == "..")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Converts the datamember fields to a byte array.
        /// </summary>
        /// <returns>A byte array.</returns>
        public byte[] ToBytes()
        {
            // copy folder name into character array
            char[] relativeDirPathChars = new char[this.relativeDirPath.Length];
            // This throws if the relative path is null, as it is after the parameterless
            // constructor until FromBytes succeeds.
            this.Directory.CopyTo(0, relativeDirPathChars, 0, this.Directory.Length);

            // copy packet contents into new array
            byte[] newPacket = new byte[DirectoryTrailer.baseSizeOfThisPacket + relativeDirPathChars.Length * 2];

            using (MemoryStream memStream = new MemoryStream(newPacket))
            {
                using (BinaryWriter writer = new BinaryWriter(memStream, Encoding.Unicode))
                {
                    // Field order sets the wire layout and must stay the same as the read order in
                    // FromBytes: three timestamps, attributes, then the path.
                    writer.Write(this.creationTimeInUtc);
                    writer.Write(this.lastAccessTimeInUtc);
                    writer.Write(this.lastWriteTimeInUtc);
                    writer.Write((ulong)this.Attributes);
                    writer.Write(relativeDirPathChars);
                }
            }

            // append command header
            CommandHeader ch = new CommandHeader(PacketCommand.DirectoryTrailerPacket, PacketFlags.None, newPacket.Length);
            // The header carries the payload length, which the receiver reads as SizeOfNextPacket,
            // so it is built only after the payload size is known.
            byte[] chBytes = ch.ToBytes();

            byte[] result = new byte[chBytes.Length + newPacket.Length];
            chBytes.CopyTo(result, 0);
            // The result is the header bytes followed directly by the payload.
            newPacket.CopyTo(result, chBytes.Length);

            return result;
        }

        /// <summary>
        /// Returns a String that represents the current Object.
        /// </summary>
        /// <returns>A System.String that represents the current
        /// System.Object.</returns>
        public override string ToString()
        {
            // we use property accessors instead of datamembers, as FromBytes might malform datamembers
            return string.Format("DirectoryTrailerPacket -- RelativeDir = {0}  Creation: {1}  LastAccess: {2}  LastWrite: {3}", this.Directory,
                this.CreationTimeInUtc, this.LastAccessTimeInUtc, this.LastWriteTimeInUtc);
        }
    }
}
