/*
 * Tests file transfers between two paired Service objects, each wrapped in an End that keeps the
 * latest progress report and signals once a final state arrives. The constructor builds a fresh
 * source tree for each test: src/Top/a.txt, src/Top/Sub/b.bin of 150000 random bytes, and
 * src/c.txt. Each transfer test calls Receive on the receiving end before SendItems on the sending
 * end, then waits on both ends. Relayed puts two extra services between the ends so a test can
 * cut, join or corrupt chunks on the way. Dispose removes the whole temporary root, destination
 * included.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Intel.Wireless.ComputeContinuum.Dashboard.Service;
using Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet;
using MiniDashboardLib;
using Xunit;
using State = Intel.Wireless.ComputeContinuum.Dashboard.Service.FileTransferProgressInfo.State;

namespace CCDash.Tests
{
    public class FileTransferServiceTests : IDisposable
    {
        private static readonly DateTime stamp = new DateTime(2011, 5, 4, 3, 2, 1, DateTimeKind.Utc);
        /// <summary>
        /// A new GUID in "N" form (32 hex digits, no hyphens) gives each test instance its own
        /// root, so tests never share src or dst folders.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "ft" + Guid.NewGuid().ToString("N"));
        private readonly string src, dst, top, c;

        public FileTransferServiceTests()
        {
            src = Path.Combine(root, "src");
            dst = Path.Combine(root, "dst");
            top = Path.Combine(src, "Top");
            c = Path.Combine(src, "c.txt");
            Directory.CreateDirectory(Path.Combine(top, "Sub"));
            File.WriteAllText(Path.Combine(top, "a.txt"), "alpha");
            byte[] big = new byte[150000];   // three blocks
            // The fixed seed gives b.bin the same contents on every run.
            new Random(1).NextBytes(big);
            File.WriteAllBytes(Path.Combine(top, "Sub", "b.bin"), big);
            File.WriteAllText(c, "gamma");
        }

        public void Dispose()
        {
            // The recursive delete also removes dst and everything a transfer wrote into it.
            Directory.Delete(root, true);
        }

        /// <summary>One end of a transfer; Done is set when it reaches a final state.</summary>
        internal class End
        {
            /// <summary>
            /// Holds the FileTransferService built over the Service passed in; the tests start,
            /// cancel and attach to the transfer through this field.
            /// </summary>
            public readonly FileTransferService Transfer;
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            public FileTransferProgressInfo Last;

            public End(Service service)
            {
                Transfer = new FileTransferService(service);
                Transfer.Progress += (s, e) =>
                {
                    // Last is frozen once Done is set, so any report that arrives after the final
                    // state cannot overwrite the state that Wait returns.
                    if (!Done.IsSet)
                    {
                        Last = e.info;
                    }
                    // Every state other than Intermediate and WaitingToConnect is treated as
                    // final: Completed, Error and Cancelled all set Done.
                    if (e.info.Current != State.Intermediate && e.info.Current != State.WaitingToConnect)
                    {
                        Done.Set();
                    }
                };
            }

            public State Wait()
            {
                // Fails the test after 10 seconds without a final state; otherwise returns the
                // final state that the Progress handler stored in Last.
                Assert.True(Done.Wait(10000), "the transfer did not end");
                return Last.Current;
            }
        }

        internal static Service NewService()
        {
            return new Service(new Device(), Enum_ServiceType.FileTransfer);
        }

        /// <summary>
        /// Both ends share one Service.Pair link, so whatever one service sends reaches the other.
        /// TcfTests also calls this method, so it is internal.
        /// </summary>
        internal static (End, End) Pair()
        {
            Service a = NewService(), b = NewService();
            Service.Pair(a, b);
            return (new End(a), new End(b));
        }

        [Fact]
        public void FolderAndFile_ArriveByteForByte_WithCountsAndTimes()
        {
            File.SetLastWriteTimeUtc(Path.Combine(top, "a.txt"), stamp);
            Directory.SetLastWriteTimeUtc(Path.Combine(top, "Sub"), stamp);
            var (sender, receiver) = Pair();

            receiver.Transfer.Receive(dst);
            sender.Transfer.SendItems(new[] { top, c });

            Assert.Equal(State.Completed, sender.Wait());
            Assert.Equal(State.Completed, receiver.Wait());
            // Every source file must reappear under the same relative path below dst. For example,
            // src/Top/a.txt maps to dst/Top/a.txt, so both the folder and the loose file land
            // directly in dst.
            string[] sent = Directory.GetFiles(src, "*", SearchOption.AllDirectories);
            Assert.Equal(sent.Length, Directory.GetFiles(dst, "*", SearchOption.AllDirectories).Length);
            foreach (string f in sent)
            {
                Assert.Equal(File.ReadAllBytes(f), File.ReadAllBytes(dst + f.Substring(src.Length)));
            }
            foreach (FileTransferProgressInfo info in new[] { sender.Last, receiver.Last })
            {
                // There are three files (a.txt, b.bin and c.txt) and 150010 bytes in all: 5 for
                // "alpha", plus 150000, plus 5 for "gamma". Both ends report the same totals and
                // running counts.
                Assert.Equal(3UL, info.TotalFilesInPackage);
                Assert.Equal(3UL, info.IncrementalFilesInPackage);
                Assert.Equal(150010UL, info.TotalBytesInPackage);
                Assert.Equal(150010UL, info.IncrementalBytesInPackage);
            }
            // The stamp set on a.txt and on Sub before sending must be carried to the copies.
            Assert.Equal(stamp, File.GetLastWriteTimeUtc(Path.Combine(dst, "Top", "a.txt")));
            Assert.Equal(stamp, Directory.GetLastWriteTimeUtc(Path.Combine(dst, "Top", "Sub")));
        }

        /// <summary>
        /// A sender on A and a receiver on C, with A &lt;-&gt; B1 and B2 &lt;-&gt; C: B1 and B2 relay each
        /// chunk through there (A to C) and back (C to A), which may change or re-cut it.
        /// </summary>
        private static (End, End) Relayed(Action<byte[], Action<byte[]>> there, Action<byte[], Action<byte[]>> back)
        {
            Service a = NewService(), b1 = NewService(), b2 = NewService(), cEnd = NewService();
            Service.Pair(a, b1);
            Service.Pair(b2, cEnd);
            // Whatever A sends arrives at B1, which passes it through there and sends the result
            // from B2 on to C. The next line does the same in reverse, from C back to A.
            b1.BytesReceived += (s, bytes) => there(bytes, b2.SendBytes);
            b2.BytesReceived += (s, bytes) => back(bytes, b1.SendBytes);
            return (new End(a), new End(cEnd));
        }

        private static PacketCommand Command(byte[] packet)
        {
            // Reads the command from the two bytes at offset 4 of a packet that starts with a
            // CommandHeader. For example, bytes 0x07, 0xA0 read as 0xA007, which is BlockPacket on
            // a little-endian machine.
            return (PacketCommand)BitConverter.ToUInt16(packet, 4);
        }

        [Fact]
        public void PacketsCutAndJoined_StillArrive()
        {
            byte[] held = new byte[0];
            var (sender, receiver) = Relayed(
                (bytes, send) =>
                {
                    // Each chunk from A is split into 5-byte slices, so a 14-byte header arrives
                    // at C as pieces of 5, 5 and 4 bytes.
                    for (int i = 0; i < bytes.Length; i += 5)
                    {
                        send(bytes.Skip(i).Take(5).ToArray());
                    }
                },
                (bytes, send) =>
                {
                    // The start's acknowledgement goes on together with the ready command after it.
                    if (Command(bytes) == PacketCommand.StartServiceCommandAcknowledgement)
                    {
                        held = bytes;
                        return;
                    }
                    // Whatever was held is sent in front of this chunk and then cleared, so the
                    // acknowledgement reaches A joined to the next packet instead of on its own.
                    send(held.Concat(bytes).ToArray());
                    held = new byte[0];
                });

            receiver.Transfer.Receive(dst);
            sender.Transfer.SendItems(new[] { c });

            Assert.Equal(State.Completed, sender.Wait());
            Assert.Equal(State.Completed, receiver.Wait());
            Assert.Equal("gamma", File.ReadAllText(Path.Combine(dst, "c.txt")));
        }

        [Fact]
        public void CorruptedBlock_FailsTheSha256Check()
        {
            var (sender, receiver) = Relayed(
                (bytes, send) =>
                {
                    if (Command(bytes) == PacketCommand.BlockPacket)
                    {
                        // Inverting the last byte of each chunk that starts with a block packet
                        // changes the file data, so the received file's SHA-256 no longer matches
                        // the one sent.
                        bytes[bytes.Length - 1] ^= 0xFF;
                    }
                    send(bytes);
                },
                (bytes, send) => send(bytes));

            receiver.Transfer.Receive(dst);
            sender.Transfer.SendItems(new[] { c });

            // The receiver ends in Error while the sender ends in Cancelled, and no partial c.txt
            // is left behind.
            Assert.Equal(State.Error, receiver.Wait());
            Assert.Equal(State.Cancelled, sender.Wait());
            Assert.False(File.Exists(Path.Combine(dst, "c.txt")));
        }

        [Fact]
        public void ExistingFile_IsSkipped()
        {
            Directory.CreateDirectory(dst);
            File.WriteAllText(Path.Combine(dst, "c.txt"), "old");
            var (sender, receiver) = Pair();

            receiver.Transfer.Receive(dst);
            sender.Transfer.SendItems(new[] { c, top });

            Assert.Equal(State.Completed, sender.Wait());
            Assert.Equal(State.Completed, receiver.Wait());
            // The existing c.txt keeps its contents, yet the folder sent after it still arrives.
            Assert.Equal("old", File.ReadAllText(Path.Combine(dst, "c.txt")));
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(dst, "Top", "a.txt")));
            // The skipped file still counts: the sender's file count stays at 3, and the
            // receiver's byte count stays at 150010.
            Assert.Equal(3UL, sender.Last.IncrementalFilesInPackage);
            Assert.Equal(150010UL, receiver.Last.IncrementalBytesInPackage);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CancelOnEitherSide_EndsBothSides(bool senderCancels)
        {
            var (sender, receiver) = Pair();
            End canceller = senderCancels ? sender : receiver;
            // This handler is added after End's own handler. It cancels once the first of b.bin's
            // three blocks has been counted, part way through the file.
            canceller.Transfer.Progress += (s, e) =>
            {
                if (e.info.IncrementalBlocksInCurrentFile == 1)
                {
                    canceller.Transfer.Cancel();
                }
            };

            receiver.Transfer.Receive(dst);
            sender.Transfer.SendItems(new[] { Path.Combine(top, "Sub", "b.bin") });

            Assert.Equal(State.Cancelled, sender.Wait());
            Assert.Equal(State.Cancelled, receiver.Wait());
            // Whichever side cancels, both ends report Cancelled and the partial b.bin is not
            // kept.
            Assert.False(File.Exists(Path.Combine(dst, "b.bin")));
        }

        [Fact]
        public void DirectoryHeader_RejectsALeadingSeparator()
        {
            byte[] bytes = new DirectoryHeader(root, Path.DirectorySeparatorChar + "evil").ToBytes();
            CommandHeader ch = new CommandHeader();

            Assert.True(ch.FromBytes(bytes));
            // The command header itself parses; the body that follows its 14 bytes is refused
            // because the relative path begins with a separator.
            Assert.False(new DirectoryHeader().FromBytes(ch, bytes.Skip(CommandHeader.PacketSizeInBytes).ToArray()));
        }
    }
}
