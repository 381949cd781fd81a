/*
 * Holds one snapshot of a file transfer's progress: paired total and incremental counts for the
 * package's files and bytes and the current file's bytes and blocks, the current folder and file
 * names, a machine id string, a state, and a start time. A new instance calls Reset, which zeroes
 * every counter, empties the strings, sets WaitingToConnect and restarts the clock. The copy
 * constructor carries every field across, start time included, so a copy and its source report the
 * same Elapsed. Elapsed is not stored; each read measures from the start time to the current local
 * time.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service
{
    public class FileTransferProgressInfo
    {
        public enum State
        {
            Completed,
            Cancelled,
            Error,
            Intermediate,
            WaitingToConnect,
        };

        /// <summary>
        /// Written only by Reset and the copy constructor, and read only by Elapsed.
        /// </summary>
        private DateTime m_startTime;

        public FileTransferProgressInfo()
        {
            Reset();
        }

        /// <summary>
        /// Copies the start time instead of calling Reset, so the copy keeps the source's clock and
        /// does not restart at zero; a null source throws on the first property read.
        /// </summary>
        public FileTransferProgressInfo(FileTransferProgressInfo from)
        {
            TotalFilesInPackage = from.TotalFilesInPackage;
            IncrementalFilesInPackage = from.IncrementalFilesInPackage;
            TotalBytesInPackage = from.TotalBytesInPackage;
            IncrementalBytesInPackage = from.IncrementalBytesInPackage;
            TotalBytesInCurrentFile = from.TotalBytesInCurrentFile;
            IncrementalBytesInCurrentFile = from.IncrementalBytesInCurrentFile;
            TotalBlocksInCurrentFile = from.TotalBlocksInCurrentFile;
            IncrementalBlocksInCurrentFile = from.IncrementalBlocksInCurrentFile;
            CurrentFolder = from.CurrentFolder;
            CurrentFilename = from.CurrentFilename;
            MachineGuid = from.MachineGuid;
            Current = from.Current;
            m_startTime = from.m_startTime;
        }

        /// <summary>
        /// Computed again at every read, so a read five seconds after Reset gives five seconds, and
        /// the value keeps growing whatever the State is.
        /// </summary>
        public TimeSpan Elapsed
        {
            get
            {
                return DateTime.Now - m_startTime;
            }
        }

        public State Current { get; set; }
        public UInt64 TotalFilesInPackage { get; set; }
        public UInt64 IncrementalFilesInPackage { get; set; }
        public UInt64 TotalBytesInPackage { get; set; }
        public UInt64 IncrementalBytesInPackage { get; set; }
        public UInt64 TotalBytesInCurrentFile { get; set; }
        public UInt64 IncrementalBytesInCurrentFile { get; set; }
        public UInt64 TotalBlocksInCurrentFile { get; set; }
        public UInt64 IncrementalBlocksInCurrentFile { get; set; }
        public string CurrentFolder { get; set; }
        public string CurrentFilename { get; set; }
        public string MachineGuid { get; set; }


        #region Methods
        public void Reset()
        {
            TotalFilesInPackage = 0;
            IncrementalFilesInPackage = 0;
            TotalBytesInPackage = 0;
            IncrementalBytesInPackage = 0;
            TotalBytesInCurrentFile = 0;
            IncrementalBytesInCurrentFile = 0;
            TotalBlocksInCurrentFile = 0;
            IncrementalBlocksInCurrentFile = 0;
            CurrentFolder = String.Empty;
            CurrentFilename = String.Empty;
            MachineGuid = String.Empty;
            // A fresh or reset instance starts in WaitingToConnect, not Intermediate, before any
            // counts arrive.
            Current = State.WaitingToConnect;
            m_startTime = DateTime.Now;
        }
        #endregion
    }
}
