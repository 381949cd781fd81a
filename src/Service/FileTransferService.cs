/*
 * Runs one file-transfer exchange over a library service link, as sender or as receiver, with each
 * packet framed as a CommandHeader followed by a body of SizeOfNextPacket bytes. The sender runs
 * on its own thread. It sends a start, then the package header, then each folder's header,
 * contents and trailer depth first, then each file as a header, 64 KiB blocks and a SHA-256
 * trailer, and last an end command, blocking in Expect for the answer to each packet. Incoming
 * bytes are split into packets under the sync lock. Commands are handled as the receiving side,
 * and other commands, the receiver's answers, are queued for the waiting sender. Both sides finish
 * through End, which sets a final state once and wakes the sender.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service
{
    /// <summary>
    /// Sends files and folders to the device at the other end of a file-transfer service, or
    /// receives them into a folder, over the packets in Service.Packet. The sender waits for the
    /// receiver's answer to each packet before it sends the next one.
    /// </summary>
    public class FileTransferService
    {
        /// <summary>
        /// Handler for progress events.
        /// </summary>
        public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

        /// <summary>
        /// Carries a snapshot of the transfer's progress.
        /// </summary>
        public class ProgressEventArgs : EventArgs
        {
            /// <summary>
            /// The progress at the time of the event (a copy).
            /// </summary>
            public FileTransferProgressInfo info;
        }

        #region private members

        // Block numbers and block and file counts are 16-bit on the wire; past 65535 they wrap,
        // which shows only in the progress counts.
        private const int blockSize = 0x10000;
        /// <summary>
        /// Each Expect waits at most this long, so a receiver that takes longer to answer any one
        /// packet ends the transfer with an error.
        /// </summary>
        private static readonly TimeSpan answerTimeout = TimeSpan.FromSeconds(30);

        private readonly MiniDashboardLib.Service service;
        /// <summary>
        /// Guards info, pending and the receiving-side fields; RaiseProgress is only called with it
        /// held, so Progress handlers run inside the lock.
        /// </summary>
        private readonly object sync = new object();
        /// <summary>
        /// Shared by both sides; callers and event handlers only ever get copies of it.
        /// </summary>
        private readonly FileTransferProgressInfo info = new FileTransferProgressInfo();
        /// <summary>
        /// Replaced by each SendItems, so answers and the cancel marker left over from an earlier
        /// transfer cannot reach the new sender.
        /// </summary>
        private BlockingCollection<PacketCommand> answers = new BlockingCollection<PacketCommand>();
        /// <summary>
        /// Bytes of a packet that is not yet complete, kept from one ReceiveBytes call to the next.
        /// </summary>
        private byte[] pending = new byte[0];

        // Receiving side
        private string receiveFolder;
        /// <summary>
        /// Set when a start arrives before Receive has given a folder, so that Receive sends the
        /// ready answer later.
        /// </summary>
        private bool startReceived;
        /// <summary>
        /// Full paths of the folders being received, innermost on top; each directory trailer pops
        /// one.
        /// </summary>
        private readonly Stack<string> folders = new Stack<string>();
        /// <summary>
        /// Header of the file being written, kept for the times and attributes that are applied
        /// when its trailer arrives.
        /// </summary>
        private FileHeader fileHeader;
        private string filePath;
        /// <summary>
        /// Non-null only while a file is being received; block and trailer packets are refused
        /// without it.
        /// </summary>
        private FileStream file;
        /// <summary>
        /// Hashes the received bytes for comparison with the hash in the file trailer.
        /// </summary>
        private SHA256 sha;

        #endregion

        /// <summary>
        /// Runs transfers over the given service; its received bytes come to ReceiveBytes.
        /// </summary>
        /// <param name="service">The file-transfer link to the other device</param>
        public FileTransferService(MiniDashboardLib.Service service)
        {
            this.service = service;
            // The handler runs on whatever thread the service raises it on; ReceiveBytes takes the
            // lock itself.
            service.BytesReceived += (s, bytes) => ReceiveBytes(s, bytes);
            // A closed link ends either side with an error and sends no cancel. If the transfer
            // has already ended, End does nothing.
            service.Closed += s => End(FileTransferProgressInfo.State.Error, "The link closed.", false);
        }

        #region public Events and Properties

        /// <summary>
        /// Raised whenever the progress changes, from the transfer's thread.
        /// </summary>
        public event ProgressEventHandler Progress;

        /// <summary>
        /// Raised with a line for the log.
        /// </summary>
        public event LogEventHandler Log;

        /// <summary>
        /// A copy of the current progress.
        /// </summary>
        public FileTransferProgressInfo ProgressInfo
        {
            get
            {
                lock (sync)
                {
                    // The copy is made under the lock, so all the counters in it belong to the
                    // same moment.
                    return new FileTransferProgressInfo(info);
                }
            }
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Sends the given files and folders (with everything in them) on a thread of its own.
        /// Progress tells how it goes and when it ends.
        /// </summary>
        /// <param name="paths">Full paths of files and folders</param>
        public void SendItems(IEnumerable<string> paths)
        {
            // The paths are listed on the caller's thread, so a lazy sequence is not enumerated
            // later on the worker thread.
            List<string> items = paths.ToList();
            lock (sync)
            {
                info.Reset();
                // The fresh queue drops the cancel marker End left behind; otherwise the new
                // sender's first Expect would throw at once.
                answers = new BlockingCollection<PacketCommand>();
            }
            // A background thread does not keep the process alive at exit.
            new Thread(() => SendPackage(items)) { IsBackground = true, Name = "FileTransfer" }.Start();
        }

        /// <summary>
        /// Makes this side the receiver: the sender's files and folders go under receiveFolder.
        /// </summary>
        /// <param name="receiveFolder">The folder to receive into</param>
        public void Receive(string receiveFolder)
        {
            lock (sync)
            {
                this.receiveFolder = receiveFolder;
                // If the start came first, the ready answer goes out now; otherwise Handle sends
                // it when the start arrives. Either order gives exactly one ready answer.
                if (startReceived)
                {
                    SendReady();
                }
            }
        }

        /// <summary>
        /// Cancels the transfer on both sides.
        /// </summary>
        public void Cancel()
        {
            End(FileTransferProgressInfo.State.Cancelled, "The transfer was cancelled.", true);
        }

        /// <summary>
        /// Takes bytes from the other side. They may hold several packets or part of one.
        /// </summary>
        /// <param name="sender">The service</param>
        /// <param name="bytesReceived">The bytes</param>
        public void ReceiveBytes(object sender, byte[] bytesReceived)
        {
            lock (sync)
            {
                // Leftover bytes from the last call go first, so a packet split across calls is
                // put back together.
                byte[] all = pending.Concat(bytesReceived).ToArray();
                int offset = 0;
                int headerSize = CommandHeader.PacketSizeInBytes;
                try
                {
                    // Example: the bytes hold one whole packet with a 10-byte body and half of the
                    // next header. The loop handles the first packet, the rest is shorter than a
                    // header, and it is kept in pending.
                    while (all.Length - offset >= headerSize)
                    {
                        CommandHeader ch = new CommandHeader();
                        if (!ch.FromBytes(Slice(all, offset, headerSize)))
                        {
                            throw new InvalidDataException("A packet came with a bad header.");
                        }
                        // An incomplete body stops the loop without consuming its header; the
                        // header is parsed again once more bytes arrive.
                        if (all.Length - offset - headerSize < ch.SizeOfNextPacket)
                        {
                            break;
                        }
                        byte[] body = Slice(all, offset + headerSize, ch.SizeOfNextPacket);
                        offset += headerSize + ch.SizeOfNextPacket;
                        Handle(ch, body);
                    }
                    // Whatever remains, zero bytes when the input ended on a packet boundary,
                    // waits for the next call.
                    pending = Slice(all, offset, all.Length - offset);
                }
                catch (Exception ex)
                {
                    // On a bad packet or a failed step, the buffered bytes are dropped, the
                    // transfer ends with an error and the other side is sent a cancel.
                    pending = new byte[0];
                    End(FileTransferProgressInfo.State.Error, ex.Message, true);
                }
            }
        }

        #endregion

        #region private methods: sending side

        private void SendPackage(List<string> items)
        {
            try
            {
                // Folders are expanded to every file below them only for the totals; a file path
                // counts as itself. Example: one file plus a folder with two files in a subfolder
                // gives a count of 3, and empty folders add nothing.
                List<string> files = items.SelectMany(p => Directory.Exists(p) ? Directory.GetFiles(p, "*", SearchOption.AllDirectories) : new[] { p }).ToList();
                // FileInfo.Length throws for a missing file, which ends the transfer with an error
                // before anything is sent.
                ulong bytes = (ulong)files.Sum(f => new FileInfo(f).Length);

                Send(new StartServiceCommand(ServiceType.FileTransfer).ToBytes());
                // The receiver acknowledges the start at once but answers ready only after its
                // user calls Receive. If that takes longer than answerTimeout, the transfer ends
                // with an error.
                Expect(PacketCommand.StartServiceCommandAcknowledgement);
                Expect(PacketCommand.ReceiverReadyForTransferCommand);
                lock (sync)
                {
                    info.TotalFilesInPackage = (ulong)files.Count;
                    info.TotalBytesInPackage = bytes;
                    info.Current = FileTransferProgressInfo.State.Intermediate;
                    RaiseProgress();
                }
                OnLog("Sending {0} files, {1} bytes.", files.Count, bytes);
                Send(new PackageHeader((ushort)files.Count, bytes).ToBytes());
                Expect(PacketCommand.PackageHeaderPacketAcknowledgement);

                // Items go in the order given, and each top-level folder is its own base.
                foreach (string item in items)
                {
                    if (Directory.Exists(item))
                    {
                        SendFolder(item, item);
                    }
                    else
                    {
                        // The folder argument only fills CurrentFolder in the sender's progress;
                        // the receiver places the file by its own folder stack.
                        SendFile(item, String.Empty);
                    }
                }

                Send(new EndServiceCommand(ServiceType.FileTransfer).ToBytes());
                Expect(PacketCommand.EndServiceCommandAcknowledgement);
                // Completed is set only after the receiver has acknowledged the end.
                End(FileTransferProgressInfo.State.Completed, "The transfer completed.", false);
            }
            catch (OperationCanceledException)
            {
                // This exception comes from Expect on a cancel marker or from Send after the end.
                // End returns at once if the transfer has already ended, so the earlier final
                // state stays.
                End(FileTransferProgressInfo.State.Cancelled, "The transfer was cancelled.", false);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a timeout or an unreadable file, sends a cancel to
                // the receiver.
                End(FileTransferProgressInfo.State.Error, ex.Message, true);
            }
        }

        private void SendFolder(string baseDir, string folder)
        {
            PathInfo path = new PathInfo(baseDir, folder);
            // relative reaches this folder's files only as the folder shown in the sender's
            // progress.
            string relative = Path.Combine(path.BaseDirectory, path.RelativePath);
            DirectoryHeader header = new DirectoryHeader(folder, relative);
            Send(header.ToBytes());
            Expect(PacketCommand.DirectoryHeaderPacketAcknowledgement);

            // Files go before subfolders, and each subfolder's header and trailer nest inside this
            // folder's, so the receiver's folder stack follows the tree.
            foreach (string f in Directory.GetFiles(folder))
            {
                SendFile(f, relative);
            }
            foreach (string d in Directory.GetDirectories(folder))
            {
                SendFolder(baseDir, d);
            }

            // The trailer follows all of the folder's contents, so the receiver applies it only
            // after nothing more is written into the folder.
            Send(header.Trailer.ToBytes());
            Expect(PacketCommand.DirectoryTrailerPacketAcknowledgement);
        }

        private void SendFile(string path, string folder)
        {
            ulong length = (ulong)new FileInfo(path).Length;
            // Example: a 150000-byte file gives (150000 + 65535) / 65536 = 3 blocks; an empty file
            // gives 0 blocks and sends no data packet.
            FileHeader header = new FileHeader(length, (ushort)((length + blockSize - 1) / blockSize), path);
            lock (sync)
            {
                StartFile(folder, header);
                RaiseProgress();
            }
            OnLog("Sending {0}", path);
            Send(header.ToBytes());
            // False means the receiver answered with a skip. The sender replies with a skip
            // acknowledgement, which the receiver ignores, and counts the file and its bytes as
            // done.
            if (!Expect(PacketCommand.FileHeaderPacketAcknowledgement))
            {
                Send(new CommandHeader(PacketCommand.FileSkipCommandAcknowledgement, PacketFlags.None, 0).ToBytes());
                OnLog("Skipped {0}: the receiver has it already.", path);
                lock (sync)
                {
                    info.IncrementalFilesInPackage++;
                    info.IncrementalBytesInPackage += length;
                    RaiseProgress();
                }
                return;
            }

            // The hash covers the same bytes as the blocks, in the same order, so the receiver's
            // hash matches only if every block arrived intact.
            using (FileStream stream = File.OpenRead(path))
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] buffer = new byte[blockSize];
                // Block numbers start at 0 for each file.
                ushort number = 0;
                int read;
                while ((read = stream.Read(buffer, 0, blockSize)) > 0)
                {
                    // Slice trims the last, short read to the bytes actually read, so the final
                    // block is not padded out to 64 KiB.
                    byte[] payload = Slice(buffer, 0, read);
                    sha256.TransformBlock(payload, 0, read, null, 0);
                    Send(new DataBlock(number++, payload).ToBytes());
                    // Only one block is in flight at a time, because each waits for its
                    // acknowledgement before the next read.
                    Expect(PacketCommand.BlockPacketAcknowledgement);
                    lock (sync)
                    {
                        AddBlock(read);
                        RaiseProgress();
                    }
                }
                // An empty final block closes the hash over the whole file; for an empty file it
                // is the hash of zero bytes.
                sha256.TransformFinalBlock(new byte[0], 0, 0);
                Send(new FileTrailer(sha256.Hash).ToBytes());
                Expect(PacketCommand.FileTrailerPacketAcknowledgement);
            }
            lock (sync)
            {
                info.IncrementalFilesInPackage++;
                RaiseProgress();
            }
        }

        /// <summary>
        /// Waits for the receiver's answer. False when the receiver skips the file; throws on a
        /// cancel, an unexpected answer or no answer.
        /// </summary>
        private bool Expect(PacketCommand answer)
        {
            PacketCommand got;
            // Blocks the sender thread for up to answerTimeout. Answers are added by Handle on the
            // receiving path and by End.
            if (!answers.TryTake(out got, answerTimeout))
            {
                throw new TimeoutException(String.Format("No answer came for {0}.", answer));
            }
            // End adds a CancelCommand marker, and a cancel from the other side also comes through
            // End, so any end wakes the waiting sender with this exception.
            if (got == PacketCommand.CancelCommand)
            {
                throw new OperationCanceledException();
            }
            // A skip is a valid answer only to a file header.
            if (got == PacketCommand.FileSkipCommand && answer == PacketCommand.FileHeaderPacketAcknowledgement)
            {
                return false;
            }
            if (got != answer)
            {
                throw new InvalidDataException(String.Format("{0} came where {1} was expected.", got, answer));
            }
            return true;
        }

        #endregion

        #region private methods: receiving side

        private void Handle(CommandHeader ch, byte[] body)
        {
            // After the end only a new start is taken; late packets of the old transfer are dropped.
            if (IsFinished && ch.Command != PacketCommand.StartServiceCommand)
            {
                return;
            }

            switch (ch.Command)
            {
                case PacketCommand.StartServiceCommand:
                    StartServiceCommand start = new StartServiceCommand();
                    Check(start.FromBytes(ch, body), ch);
                    // A new start drops any half-received file, deleting it, and the folder stack
                    // of an earlier transfer.
                    CloseFile(true);
                    folders.Clear();
                    info.Reset();
                    info.MachineGuid = start.MachineGuid;
                    OnLog("{0} starts a transfer.", start.MachineGuid);
                    Acknowledge(ch);
                    // The flag is set after the acknowledgement, so a ready answer sent now
                    // follows it, the order in which the sender waits for the two.
                    startReceived = true;
                    if (receiveFolder != null)
                    {
                        SendReady();
                    }
                    // Returning skips the shared acknowledgement below, which has already been
                    // sent.
                    return;

                case PacketCommand.PackageHeaderPacket:
                    PackageHeader package = new PackageHeader();
                    Check(package.FromBytes(ch, body), ch);
                    info.TotalFilesInPackage = package.TotalFilesInPackage;
                    info.TotalBytesInPackage = package.TotalBytesInPackage;
                    break;

                case PacketCommand.DirectoryHeaderPacket:
                    DirectoryHeader directory = new DirectoryHeader();
                    Check(directory.FromBytes(ch, body), ch);
                    // Nesting on this side comes from the name in the header, because it is joined
                    // to receiveFolder and not to the folder on top of the stack.
                    string folder = Path.Combine(receiveFolder, directory.Directory);
                    Directory.CreateDirectory(folder);
                    folders.Push(folder);
                    info.CurrentFolder = folder;
                    break;

                case PacketCommand.DirectoryTrailerPacket:
                    DirectoryTrailer trailer = new DirectoryTrailer();
                    // A trailer with no open folder is refused as a bad packet.
                    Check(trailer.FromBytes(ch, body) && folders.Count > 0, ch);
                    string done = folders.Pop();
                    // Times are set when the folder is closed, after its files were written, so
                    // those writes do not change them again.
                    Directory.SetCreationTimeUtc(done, trailer.CreationTimeInUtc);
                    Directory.SetLastAccessTimeUtc(done, trailer.LastAccessTimeInUtc);
                    Directory.SetLastWriteTimeUtc(done, trailer.LastWriteTimeInUtc);
                    // File.SetAttributes also applies to a folder path.
                    File.SetAttributes(done, trailer.Attributes);
                    break;

                case PacketCommand.FileHeaderPacket:
                    FileHeader header = new FileHeader();
                    Check(header.FromBytes(ch, body), ch);
                    // A file outside any folder goes straight into receiveFolder.
                    string into = folders.Count > 0 ? folders.Peek() : receiveFolder;
                    StartFile(into, header);
                    filePath = Path.Combine(into, header.FileName);
                    // An existing file is never overwritten. The receiver answers with
                    // FileSkipCommand in place of an acknowledgement, opens no stream and counts
                    // the file and its bytes as done.
                    if (File.Exists(filePath))
                    {
                        OnLog("Skipped {0}: it exists.", filePath);
                        info.IncrementalFilesInPackage++;
                        info.IncrementalBytesInPackage += header.TotalBytesInFile;
                        Send(new CommandHeader(PacketCommand.FileSkipCommand, PacketFlags.FileExists, 0).ToBytes());
                        RaiseProgress();
                        return;
                    }
                    OnLog("Receiving {0}", filePath);
                    fileHeader = header;
                    // CreateNew throws if the file has appeared since the check, and the transfer
                    // then ends with an error.
                    file = new FileStream(filePath, FileMode.CreateNew);
                    sha = SHA256.Create();
                    break;

                case PacketCommand.BlockPacket:
                    DataBlock block = new DataBlock();
                    // A block that arrives with no open file is refused as a bad packet.
                    Check(block.FromBytes(ch, body) && file != null, ch);
                    byte[] payload = block.Payload;
                    // Each block is written and hashed in the order it arrives.
                    file.Write(payload, 0, payload.Length);
                    sha.TransformBlock(payload, 0, payload.Length, null, 0);
                    AddBlock(payload.Length);
                    break;

                case PacketCommand.FileTrailerPacket:
                    FileTrailer fileTrailer = new FileTrailer();
                    Check(fileTrailer.FromBytes(ch, body) && file != null, ch);
                    sha.TransformFinalBlock(new byte[0], 0, 0);
                    // A mismatch throws; ReceiveBytes then ends the transfer with an error, which
                    // deletes the partial file and sends a cancel.
                    if (!sha.Hash.SequenceEqual(fileTrailer.Sha256))
                    {
                        throw new InvalidDataException(String.Format("{0} failed its SHA-256 check.", filePath));
                    }
                    // The stream is closed and the file kept before the times and attributes are
                    // set, so no later write to the stream can change them.
                    CloseFile(false);
                    File.SetCreationTimeUtc(filePath, fileHeader.CreationTimeInUtc);
                    File.SetLastAccessTimeUtc(filePath, fileHeader.LastAccessTimeInUtc);
                    File.SetLastWriteTimeUtc(filePath, fileHeader.LastWriteTimeInUtc);
                    File.SetAttributes(filePath, fileHeader.Attributes);
                    info.IncrementalFilesInPackage++;
                    break;

                case PacketCommand.EndServiceCommand:
                    Check(new EndServiceCommand().FromBytes(ch, body), ch);
                    // The acknowledgement goes out before End, because once End has run every Send
                    // throws.
                    Acknowledge(ch);
                    End(FileTransferProgressInfo.State.Completed, "The transfer completed.", false);
                    return;

                case PacketCommand.CancelCommand:
                    // No cancel is sent back, because the other side has already ended.
                    End(FileTransferProgressInfo.State.Cancelled, "The other side cancelled the transfer.", false);
                    return;

                case PacketCommand.FileSkipCommandAcknowledgement:
                    // The sender's reply to a skip needs no answer.
                    return;

                default:
                    // Answers to the sending side
                    answers.Add(ch.Command);
                    return;
            }
            // Packets that break out of the switch are acknowledged here; those that return have
            // answered already or need no answer.
            Acknowledge(ch);
            RaiseProgress();
        }

        private void SendReady()
        {
            // The folder is created before ready is sent, so the first file or folder has
            // somewhere to go.
            Directory.CreateDirectory(receiveFolder);
            // Clearing the flag keeps Receive from sending a second ready.
            startReceived = false;
            info.Current = FileTransferProgressInfo.State.Intermediate;
            Send(new ReceiverReadyForTransferCommand().ToBytes());
            RaiseProgress();
        }

        /// <summary>
        /// Each acknowledgement is its command plus 0x1000.
        /// </summary>
        private void Acknowledge(CommandHeader ch)
        {
            // Example: a command with value 0x0005 is acknowledged with 0x1005.
            Send(new CommandHeader((PacketCommand)((ushort)ch.Command + 0x1000), PacketFlags.None, 0).ToBytes());
        }

        private static void Check(bool parsed, CommandHeader ch)
        {
            if (!parsed)
            {
                throw new InvalidDataException(String.Format("A bad {0} came.", ch.Command));
            }
        }

        /// <summary>
        /// Does nothing when no file is open, so End and a new start can call it without checking
        /// first.
        /// </summary>
        private void CloseFile(bool delete)
        {
            if (file != null)
            {
                file.Close();
                sha.Dispose();
                file = null;
                if (delete)
                {
                    // Removes the partly written file when asked to.
                    File.Delete(filePath);
                }
            }
        }

        #endregion

        #region private methods: both sides

        private bool IsFinished
        {
            get
            {
                // Completed, Cancelled and Error are final; any other state counts as running.
                return info.Current == FileTransferProgressInfo.State.Completed
                    || info.Current == FileTransferProgressInfo.State.Cancelled
                    || info.Current == FileTransferProgressInfo.State.Error;
            }
        }

        /// <summary>
        /// Throws OperationCanceledException once the transfer has ended.
        /// </summary>
        private void Send(byte[] packet)
        {
            lock (sync)
            {
                if (IsFinished)
                {
                    throw new OperationCanceledException();
                }
            }
            // The bytes go out after the lock is released, so ReceiveBytes on another thread is
            // not held up while a block is sent.
            service.SendBytes(packet);
        }

        /// <summary>
        /// Ends the transfer once: closes (and, unless completed, deletes) a file being received,
        /// tells the other side to stop when asked to, and wakes a sender waiting for an answer.
        /// </summary>
        private void End(FileTransferProgressInfo.State state, string message, bool tellPeer)
        {
            lock (sync)
            {
                if (IsFinished)
                {
                    // A second End, for example a cancel that arrives after completion, changes
                    // nothing.
                    return;
                }
                // Only a completed transfer keeps an open file; every other end deletes it.
                CloseFile(state != FileTransferProgressInfo.State.Completed);
                info.Current = state;
                OnLog(message);
                if (tellPeer)
                {
                    try
                    {
                        // SendBytes is called directly because the state is already final here and
                        // Send would throw.
                        service.SendBytes(new CommandHeader(PacketCommand.CancelCommand, PacketFlags.None, 0).ToBytes());
                    }
                    catch (IOException)
                    {
                        // The link is gone; the other side ends through its Closed event.
                    }
                }
                // The marker wakes a sender blocked in Expect. Since a second End returns early,
                // each transfer gets one marker.
                answers.Add(PacketCommand.CancelCommand);
                RaiseProgress();
            }
        }

        /// <summary>
        /// Resets the per-file counters for a new file; callers hold the lock.
        /// </summary>
        private void StartFile(string folder, FileHeader header)
        {
            info.CurrentFolder = folder;
            info.CurrentFilename = header.FileName;
            info.TotalBytesInCurrentFile = header.TotalBytesInFile;
            info.TotalBlocksInCurrentFile = header.TotalBlocksInFile;
            info.IncrementalBytesInCurrentFile = 0;
            info.IncrementalBlocksInCurrentFile = 0;
        }

        private void AddBlock(int bytes)
        {
            // One block counts toward the current file's totals and the package's totals.
            info.IncrementalBlocksInCurrentFile++;
            info.IncrementalBytesInCurrentFile += (ulong)bytes;
            info.IncrementalBytesInPackage += (ulong)bytes;
        }

        private void RaiseProgress()
        {
            // Handlers get a copy, so they can keep it while the transfer goes on.
            Progress?.Invoke(this, new ProgressEventArgs { info = new FileTransferProgressInfo(info) });
        }

        private void OnLog(string format, params object[] args)
        {
            Log?.Invoke(this, new LogEventArgs { text = String.Format(format, args) });
        }

        private static byte[] Slice(byte[] bytes, int offset, int count)
        {
            // Copies count bytes, starting at offset, into a new array.
            byte[] part = new byte[count];
            Array.Copy(bytes, offset, part, 0, count);
            return part;
        }

        #endregion
    }
}
