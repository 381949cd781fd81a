/*
 * Checks the packet classes byte by byte. Each ToBytes result starts with a CommandHeader; Header
 * parses that header and returns the body after it, and the matching FromBytes(header, body) must
 * restore the values that were sent. Other tests build headers and bodies by hand to check that
 * parsers refuse short bodies, the wrong command, bodies smaller than their header claims, and
 * names or paths that are not plain or that climb out of their folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet;
using Xunit;

namespace CCDash.Tests
{
    public class PacketTests
    {
        /// <summary>Reads the CommandHeader off a sent packet, as the receiver does, and returns the body after it.</summary>
        private static CommandHeader Header(byte[] wire, out byte[] body)
        {
            var ch = new CommandHeader();
            Assert.True(ch.FromBytes(wire));
            body = wire.Skip(CommandHeader.PacketSizeInBytes).ToArray();
            // The size announced in the header must equal the bytes that follow, so ToBytes writes
            // exactly a header plus its body.
            Assert.Equal(ch.SizeOfNextPacket, body.Length);
            return ch;
        }

        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void CommandHeader_RoundTrips_AndRejectsShortWrongMagicOrWrongVersion()
        {
            byte[] wire = new CommandHeader(PacketCommand.BlockPacket, PacketFlags.FileExists | PacketFlags.Bit32, 300).ToBytes();
            // The header is 14 bytes. Bytes 4 and 5 hold the command (0x07, 0xA0 for 0xA007), and
            // the last four bytes hold the size 300 in little-endian order (0x2C, 0x01, 0, 0).
            Assert.Equal(new byte[] { 0x81, 0x44, 0x01, 0xAB, 0x07, 0xA0, 0x01, 0, 0, 0x80, 0x2C, 0x01, 0, 0 }, wire);

            var ch = new CommandHeader();
            Assert.True(ch.FromBytes(wire));
            Assert.Equal(PacketCommand.BlockPacket, ch.Command);
            Assert.Equal(PacketFlags.FileExists | PacketFlags.Bit32, ch.Flags);
            Assert.Equal(300, ch.SizeOfNextPacket);

            byte[] badMagic = (byte[])wire.Clone();
            badMagic[0] = 0x82;
            byte[] badVersion = (byte[])wire.Clone();
            badVersion[2] = 0x02;
            // Thirteen bytes is one short of a full header.
            Assert.False(new CommandHeader().FromBytes(wire.Take(13).ToArray()));
            Assert.False(new CommandHeader().FromBytes(badMagic));
            Assert.False(ch.FromBytes(badVersion));
            Assert.Equal(PacketCommand.BlockPacket, ch.Command);
            // A negative size is stored as zero.
            Assert.Equal(0, new CommandHeader(PacketCommand.None, PacketFlags.None, -5).SizeOfNextPacket);
        }

        /// <summary>
        /// Every body parser takes its smallest body, and refuses another command (its acknowledgement) or a body one byte short;
        /// where the body has a path, a header that claims more bytes than arrived is refused too.
        /// </summary>
        [Theory]
        [InlineData(typeof(PackageHeader), 0xA003, 12, false)]
        [InlineData(typeof(FileHeader), 0xA005, 42, true)]
        [InlineData(typeof(FileTrailer), 0xA006, 32, false)]
        [InlineData(typeof(DataBlock), 0xA007, 2, false)]
        [InlineData(typeof(DirectoryTrailer), 0xA009, 32, true)]
        [InlineData(typeof(StartServiceCommand), 0xA001, 38, false)]
        [InlineData(typeof(EndServiceCommand), 0xA002, 2, false)]
        [InlineData(typeof(ReceiverReadyForTransferCommand), 0x000A, 0, false)]
        public void FromBytes_TakesTheSmallestBody_AndRejectsOtherCommandOrShortBody(Type type, int command, int size, bool checksClaim)
        {
            bool Parse(int cmd, int claimed, int length)
            {
                // Builds the packet under test by reflection and parses a zero-filled body of the
                // given length, under a header that claims the given size.
                object packet = Activator.CreateInstance(type);
                var ch = new CommandHeader((PacketCommand)cmd, PacketFlags.None, claimed);
                return (bool)type.GetMethod("FromBytes").Invoke(packet, new object[] { ch, new byte[length] });
            }

            Assert.True(Parse(command, size, size));
            // Adding 0x1000 gives the acknowledgement's code, for example 0xA003 becomes 0xB003
            // and 0x000A becomes 0x100A; a parser must not accept it.
            Assert.False(Parse(command + 0x1000, size, size));
            // A zero-size body has no shorter case to try.
            if (size > 0)
            {
                Assert.False(Parse(command, size, size - 1));
            }
            if (checksClaim)
            {
                // The header claims two bytes more than the minimum, but only one extra byte
                // arrives.
                Assert.False(Parse(command, size + 2, size + 1));
            }
        }

        [Fact]
        public void PackageHeader_DataBlock_FileTrailer_RoundTrip()
        {
            Header(new PackageHeader(3, 1000).ToBytes(), out byte[] body);
            // The body is the file count 3 as four little-endian bytes, then the byte count 1000
            // (0x03E8) as eight little-endian bytes: 12 bytes in all.
            Assert.Equal(new byte[] { 3, 0, 0, 0, 0xE8, 3, 0, 0, 0, 0, 0, 0 }, body);
            var package = new PackageHeader();
            Assert.True(package.FromBytes(new CommandHeader(PacketCommand.PackageHeaderPacket, PacketFlags.None, 12), body));
            Assert.Equal(3u, package.TotalFilesInPackage);
            Assert.Equal(1000ul, package.TotalBytesInPackage);

            CommandHeader ch = Header(new DataBlock(5, new byte[] { 1, 2, 3 }).ToBytes(), out body);
            // The block number 5 takes two little-endian bytes, and the payload follows unchanged.
            Assert.Equal(new byte[] { 5, 0, 1, 2, 3 }, body);
            var block = new DataBlock();
            Assert.True(block.FromBytes(ch, body));
            Assert.Equal(5, block.BlockNumber);
            Assert.Equal(new byte[] { 1, 2, 3 }, block.Payload);

            byte[] sha;
            using (var sha256 = SHA256.Create())
            {
                sha = sha256.ComputeHash(Encoding.UTF8.GetBytes("file contents"));
            }
            ch = Header(new FileTrailer(sha).ToBytes(), out body);
            var trailer = new FileTrailer();
            Assert.True(trailer.FromBytes(ch, body));
            Assert.Equal(sha, trailer.Sha256);
        }

        [Theory]
        [InlineData("report.txt")]
        [InlineData("résumé 2014.docx")]
        [InlineData("写真.jpg")]
        public void FileHeader_RoundTripsNameSizesTimesAndAttributes(string name)
        {
            string path = Path.Combine(TempDir(), name);
            File.WriteAllText(path, "x");
            // 123456789012 is too big for 32 bits, so the size field must carry 64 bits. The
            // accented and CJK names check that the name's encoding survives the round trip.
            CommandHeader ch = Header(new FileHeader(123456789012, 7, path).ToBytes(), out byte[] body);

            var fh = new FileHeader();
            Assert.True(fh.FromBytes(ch, body));
            Assert.Equal(name, fh.FileName);
            Assert.Equal(123456789012ul, fh.TotalBytesInFile);
            Assert.Equal(7u, fh.TotalBlocksInFile);
            Assert.Equal(File.GetLastWriteTimeUtc(path), fh.LastWriteTimeInUtc);
            // The creation time is only checked to come back as UTC, not compared with the file's
            // time.
            Assert.Equal(DateTimeKind.Utc, fh.CreationTimeInUtc.Kind);
            Assert.Equal(File.GetAttributes(path), fh.Attributes);
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        [Theory]
        [InlineData(".")]
        [InlineData("..")]
        [InlineData("../evil.exe")]
        [InlineData("sub/evil.exe")]
        [InlineData("evil\0.exe")]
        public void FileHeader_RejectsNamesThatAreNotPlainFileNames(string name)
        {
            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            // The name is placed after 42 zero bytes of fixed fields, the smallest FileHeader
            // body, so only the name can cause the refusal.
            byte[] body = new byte[42 + nameBytes.Length];
            nameBytes.CopyTo(body, 42);
            var ch = new CommandHeader(PacketCommand.FileHeaderPacket, PacketFlags.None, body.Length);
            Assert.False(new FileHeader().FromBytes(ch, body));
        }

        [Fact]
        public void DirectoryHeaderAndTrailer_RoundTripTheRelativePathTimesAndAttributes()
        {
            string dir = TempDir();
            var sent = new DirectoryHeader(dir, "资料/照片");

            CommandHeader ch = Header(sent.ToBytes(), out byte[] body);
            var header = new DirectoryHeader();
            Assert.True(header.FromBytes(ch, body));
            Assert.Equal("资料/照片", header.Directory);
            // The same body under the trailer's command is refused, so the parser checks the
            // command and not only the layout.
            Assert.False(new DirectoryHeader().FromBytes(new CommandHeader(PacketCommand.DirectoryTrailerPacket, PacketFlags.None, body.Length), body));
            // ToBytes still encodes a path containing NUL, but the parser refuses it.
            CommandHeader badCh = Header(new DirectoryHeader(dir, "a\0b").ToBytes(), out byte[] badBody);
            Assert.False(new DirectoryHeader().FromBytes(badCh, badBody));

            ch = Header(sent.Trailer.ToBytes(), out body);
            var trailer = new DirectoryTrailer();
            Assert.True(trailer.FromBytes(ch, body));
            Assert.Equal("资料/照片", trailer.Directory);
            // The trailer carries the times and attributes of the directory that was passed to
            // DirectoryHeader.
            Assert.Equal(Directory.GetLastWriteTimeUtc(dir), trailer.LastWriteTimeInUtc);
            Assert.Equal(Directory.GetCreationTimeUtc(dir), trailer.CreationTimeInUtc);
            Assert.True(trailer.Attributes.HasFlag(FileAttributes.Directory));
            Directory.Delete(dir);
        }

        [Theory]
        [InlineData("..")]
        [InlineData("../up")]
        [InlineData("a/../../up")]
        [InlineData("a/..")]
        public void DirectoryHeaderAndTrailer_RejectParentSegments(string relative)
        {
            string dir = TempDir();
            var sent = new DirectoryHeader(dir, relative);

            CommandHeader ch = Header(sent.ToBytes(), out byte[] body);
            Assert.False(new DirectoryHeader().FromBytes(ch, body));
            ch = Header(sent.Trailer.ToBytes(), out body);
            var trailer = new DirectoryTrailer();
            Assert.False(trailer.FromBytes(ch, body));
            // A refused trailer leaves Directory unset.
            Assert.Null(trailer.Directory);
            Directory.Delete(dir);
        }

        [Fact]
        public void ServiceCommands_RoundTrip_WithTheAllZeroMachineGuidFromTheRegistryShim()
        {
            var start = new StartServiceCommand(ServiceType.FileTransfer);
            Assert.Equal("00000000-0000-0000-0000-000000000000", start.MachineGuid);
            CommandHeader ch = Header(start.ToBytes(), out byte[] body);
            Assert.Equal(PacketCommand.StartServiceCommand, ch.Command);
            var startRead = new StartServiceCommand();
            Assert.True(startRead.FromBytes(ch, body));
            Assert.Equal(ServiceType.FileTransfer, startRead.ServiceType);
            Assert.Equal(start.MachineGuid, startRead.MachineGuid);

            ch = Header(new EndServiceCommand(ServiceType.ScreenShare).ToBytes(), out body);
            Assert.Equal(PacketCommand.EndServiceCommand, ch.Command);
            // The service type goes out as a two-byte body.
            Assert.Equal(new byte[] { 0x67, 0 }, body);
            var end = new EndServiceCommand();
            Assert.True(end.FromBytes(ch, body));
            Assert.Equal(ServiceType.ScreenShare, end.ServiceType);

            ch = Header(new ReceiverReadyForTransferCommand().ToBytes(), out body);
            Assert.Equal(PacketCommand.ReceiverReadyForTransferCommand, ch.Command);
            // This command has an empty body, as the size of 0 in the theory above shows.
            Assert.True(new ReceiverReadyForTransferCommand().FromBytes(ch, body));
        }
    }
}
