/*
 * Drives one run of a sync job for a device and exposes its preview and progress for binding. The
 * constructor hooks the job's Initialized and Preview events and calls InitiateSync, which
 * resolves the remote address on a thread-pool thread for a master job; Initialized then starts
 * the sync. When the preview arrives, the Preview handler either continues at once
 * (SkipSyncPreview setting on) or fills SyncJobDetails as a tree on the UI thread and blocks on
 * initSync until StartSync or CancelSync sets it. The cancelSync flag is copied into the preview
 * and every progress report, so CancelSync also stops a running job at its next report.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using Intel.FileSync;
using Intel.Wireless.ComputeContinuum.Dashboard.View.Dialogs;
using Intel.Wireless.ComputeContinuum.Dashboard.Properties;
using System.IO;
using Intel.Wireless.ComputeContinuum.Dashboard.View;
using System.Net;
using System.Net.Sockets;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class SyncPreviewViewModel : ViewModelBase
    {
        DeviceNode device;
        public NodeViewModel RemoteSyncNode
        {
            // With no device, each read returns a new NodeViewModel(null) rather than null.
            get { return (device == null)?new NodeViewModel(null):device.DVM; }
        }
        public NodeViewModel LocalSyncNode
        { get { return App.DataStore.LocalDevice; } }


        public DeviceNode Device
        {
            get
            {
                return device;
            }
        }
        
        private SyncJob syncJob;
        /// <summary>
        /// Raised from the Preview handler only when the preview is skipped, on whatever thread
        /// raised that event.
        /// </summary>
        public event EventHandler<EventArgs> SyncContinue;

        /// <summary>
        /// initSync gates the Preview handler. It is manual-reset and set by StartSync or
        /// CancelSync, so once set it stays set for this instance.
        /// </summary>
        private ManualResetEvent initSync;
        private ManualResetEvent previewSync;
        /// <summary>
        /// Copied into the Preview and Progress event args, so setting it to true asks the job to
        /// cancel.
        /// </summary>
        private bool cancelSync;

        /// <summary>
        /// Takes the job of the device, listens for its Initialized and Preview events, and
        /// starts it at once.
        /// </summary>
        public SyncPreviewViewModel(DeviceNode device, SyncJob job)
        {
            this.device = device;
            this.syncJob = job;
            this.initSync = new ManualResetEvent(false);
            this.previewSync = new ManualResetEvent(false);
            this.details = new List<SyncJobDetail>();
            this.SyncJobDetails = new ObservableCollection<SyncItemTreeNode>();
            this.syncJob.Initialized += syncJob_Initialized;
            this.syncJob.Preview += syncJob_SyncJobPreview;
            // The events are hooked before this call because InitiateSync queues its work right
            // away, and Initialized could otherwise arrive unobserved.
            InitiateSync();
        }

        private void syncJob_Initialized(object sender, SyncJobInitializedEventArgs e)
        {
            // Every job that raises Initialized is started right away, with no user step in
            // between.
            e.SyncJob.StartSync();
        }
        public void InitiateSync()
        {
            // For a SlaveSyncJob nothing is started here; only the master path calls InitiateSync
            // with an address.
            SlaveSyncJob slaveJob = syncJob as SlaveSyncJob;
            if (slaveJob != null)
                return;

            MasterSyncJob masterJob = syncJob as MasterSyncJob;
            // The address lookup runs on a thread-pool thread, so the constructor returns before
            // the address is known.
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback((obj) =>
            {
                string ipaddress = device.Device.MiniDashDevice.IPAddress;

                /* Double check in case MDNS failed */
                if (String.IsNullOrEmpty(ipaddress))
                {
                    // Prefers an IPv4 address, then IPv6. If neither is found (or DNS doesn't
                    // know the name), the raw device name is passed on and resolution is left to
                    // InitiateSync.
                    IPHostEntry host = new IPHostEntry { AddressList = new IPAddress[0] };
                    try
                    {
                        host = Dns.GetHostEntry(device.Device.MiniDashDevice.Name);
                    }
                    catch (SocketException)
                    {
                    }
                    // Example: a host resolving to one IPv6 and one IPv4 address yields the IPv4
                    // one, whatever its position in the list.
                    IPAddress address = host.AddressList.FirstOrDefault(
                        a => a.AddressFamily == AddressFamily.InterNetwork);
                    if (address == null)
                        address = host.AddressList.FirstOrDefault(
                            a => a.AddressFamily == AddressFamily.InterNetworkV6);
                    if (address != null)
                        ipaddress = address.ToString();
                    else
                        ipaddress = device.Device.MiniDashDevice.Name;
                }
                // masterJob is the same object as syncJob, whose events were hooked in the
                // constructor.
                masterJob.InitiateSync(ipaddress);
            }));
        }
        /// <summary>
        /// May block the thread that raises Preview until the user decides. On the paths that do
        /// not return early, it leaves args.CancelSync equal to cancelSync when it returns.
        /// </summary>
        private void syncJob_SyncJobPreview(object source, SyncJobPreviewEventArgs args)
        {
            // A job has one preview per run; the next run gets its own view model.
            syncJob.Initialized -= syncJob_Initialized;
            syncJob.Preview -= syncJob_SyncJobPreview;
            // The visibility properties are computed from syncJob.State, so they are refreshed for
            // whatever state the job is in when the preview arrives.
            OnPropertyChanged("PreviewPendingMessageVisibility");
            OnPropertyChanged("PreviewDataVisibility");
            OnPropertyChanged("ErrorPanelVisibility");
            OnPropertyChanged("SyncJobDetails");
            if (args.Error != null)
            {
                // On error the job is cancelled and the handler returns without touching
                // args.CancelSync; the error panel shows only if State reads Failed.
                syncJob.CancelSync();
                return;
            }

            Settings s = Settings.Default;
            // The setting is read once per preview, so checking SkipPreview in StartSync affects
            // later runs, not this one.
            bool skipPreview = s.SkipSyncPreview;
            if (skipPreview)
            {
                // Cleared so that args.CancelSync below lets the job continue.
                this.cancelSync = false;
                if (SyncContinue != null)
                {
                    SyncContinue(this, new EventArgs());
                }
            }
            else
            {
                // SyncJobDetails is bound to the UI, so it is changed through the dispatcher.
                // Invoke is synchronous, so the tree is filled before the wait below begins.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    SyncJobDetails.Clear();
                    // details is replaced before UpdateUI, so the count properties read the new
                    // preview.
                    details = args.PreviewDetails.ToList();
                    var items = BuildSyncItemTree(details);
                    foreach (var item in items)
                    {
                        SyncJobDetails.Add(item);
                    }
                    UpdateUI();
                }));
                initSync.WaitOne();  // wait for user to click preview --
                // until user clicks preview, this method is blocked, so no further progress is reported on the operation
            }

            // After the wait this is false if StartSync released it, or true if CancelSync did.
            args.CancelSync = this.cancelSync;
        }

        /// <summary>
        /// The counts are computed on every read, so raising their change notices is enough to
        /// refresh them.
        /// </summary>
        public void UpdateUI()
        {
            OnPropertyChanged("TotalOperationsCount");
            OnPropertyChanged("FilesToCreateCount");
            OnPropertyChanged("FoldersToCreateCount");
            OnPropertyChanged("FilesToDeleteCount");
            OnPropertyChanged("FilesToOverwriteCount");
            OnPropertyChanged("FilesToRenameCount");
            OnPropertyChanged("ConflictsToResolveCount");
        }

        /// <summary>
        /// details is empty until the preview arrives, so every count is 0 before then.
        /// </summary>
        public int TotalOperationsCount
        {
            get
            {
                return details.Count();
            }
        }
        public int FilesToCreateCount
        {
            get
            {
                return details.Count(i => !i.IsFolder && 
                    (i.Operation == SyncOperation.LEFT_TO_RIGHT_CREATE || 
                    i.Operation == SyncOperation.RIGHT_TO_LEFT_CREATE)
                  );
            }
        }
        public int FoldersToCreateCount
        {
            get
            {
                return details.Count(i => i.IsFolder && 
                    (i.Operation == SyncOperation.LEFT_TO_RIGHT_CREATE || 
                    i.Operation == SyncOperation.RIGHT_TO_LEFT_CREATE)
                  );
            }
        }
        /// <summary>
        /// Delete, overwrite and rename counts include folder items, unlike the create counts,
        /// which split files and folders on IsFolder.
        /// </summary>
        public int FilesToDeleteCount
        {
            get
            {
                return details.Count(i =>
                    i.Operation == SyncOperation.LEFT_TO_RIGHT_DELETE || 
                    i.Operation == SyncOperation.RIGHT_TO_LEFT_DELETE
                  );
            }
        }
        public int FilesToOverwriteCount
        {
            get
            {
                return details.Count(i =>
                    i.Operation == SyncOperation.LEFT_TO_RIGHT_OVERWRITE || 
                    i.Operation == SyncOperation.RIGHT_TO_LEFT_OVERWRITE
                  );
            }
        }
        /// <summary>
        /// Items the job could not decide an operation for.
        /// </summary>
        public int ConflictsToResolveCount
        {
            get
            {
                return details.Count(i => i.Operation == SyncOperation.None);
            }
        }
        public int FilesToRenameCount
        {
            get
            {
                return details.Count(i => 
                    i.Operation == SyncOperation.LEFT_TO_RIGHT_RENAME || 
                    i.Operation == SyncOperation.RIGHT_TO_LEFT_RENAME
                  );
            }
        }

        /// <summary>
        /// Turns the flat preview list into a forest keyed by local paths. One-sided items are
        /// matched to folder pairs taken from the ancestors of two-sided items. Ancestor pairs not
        /// present in the preview are added as new folder nodes. Each node's Parent becomes the
        /// folder node for its local parent directory. Roots are the items with no local path plus
        /// the items whose parent directory is not a known folder.
        /// </summary>
        private static List<SyncItemTreeNode> BuildSyncItemTree(IEnumerable<SyncJobDetail> syncItems)
        {

            /* Build a pristine flat list of nodes */
            List<SyncItemTreeNode> allNodes = 
                new List<SyncItemTreeNode>(syncItems.Select(i => new SyncItemTreeNode(i)));

            /* Create two dictionaries mapping partial path entries (i.e. folders that only exist 
             * on one side of the sync request) */
            Dictionary<string, SyncItemTreeNode> localPartialFolderMap =
                allNodes.Where(i => !String.IsNullOrEmpty(i.LocalPath) && String.IsNullOrEmpty(i.RemotePath)).
                    ToDictionary(i => i.LocalPath, i=>i, StringComparer.InvariantCultureIgnoreCase);
            // Two one-sided items with the same path, ignoring case, make ToDictionary throw an
            // ArgumentException.
            Dictionary<string, SyncItemTreeNode> remotePartialFolderMap =
                allNodes.Where(i => String.IsNullOrEmpty(i.LocalPath) && !String.IsNullOrEmpty(i.RemotePath)).
                    ToDictionary(i => i.RemotePath, i=>i, StringComparer.InvariantCultureIgnoreCase);

            /* Get list of all parent folders for items that exist both local and remote */
            List<SyncJobDetail> fullpathItems = syncItems.Where(
                i => !String.IsNullOrEmpty(i.LocalPath) && !String.IsNullOrEmpty(i.RemotePath)).ToList();
            // Example: local C:\A\B\f.txt with remote D:\X\Y\f.txt gives the pairs (C:\A\B,
            // D:\X\Y), (C:\A, D:\X) and (C:\, D:\).
            List<FolderMap> parentFolders =
                fullpathItems.SelectMany<SyncJobDetail, FolderMap>(i => GetParentMaps(i)).
                    Distinct().ToList();

            /* Once we have the full list, re-process all nodes and combine entries that exist 
             * both locally and remotely */
            foreach (FolderMap map in parentFolders)
            {
                string localPath = map.L;
                string remotePath = map.R;
                
                // A one-sided folder that matches a pair gets the other side's path filled in,
                // making it a two-sided node; the dictionary key stays the original path.
                if (localPartialFolderMap.ContainsKey(localPath))
                {
                    localPartialFolderMap[localPath].RemotePath = remotePath;
                }
                if (remotePartialFolderMap.ContainsKey(remotePath))
                {
                    remotePartialFolderMap[remotePath].LocalPath = localPath;
                }
            }

            /* Build a list of all parent folders that we haven't seen yet */
            List<FolderMap> missingParentFolders = parentFolders.Except(
                allNodes.Where(n => n.IsFolder && n.LocalPath != null && n.RemotePath != null).Select(n=>new FolderMap(n.LocalPath, n.RemotePath))).ToList();

            /* Add it to the full list, and then build just a dictionary of local items */
            allNodes.AddRange(missingParentFolders.Select(p => new SyncItemTreeNode() { LocalPath = p.L, RemotePath=p.R })); 
            // Folders with no local path are left out. Of the folder nodes that share a local path,
            // ignoring case, the first takes the children.
            Dictionary<string,SyncItemTreeNode> localFolders = 
                allNodes.Where(n => n.IsFolder && !String.IsNullOrEmpty(n.LocalPath)).GroupBy(n => n.LocalPath, StringComparer.InvariantCultureIgnoreCase).
                    ToDictionary(g => g.Key, g => g.First(), StringComparer.InvariantCultureIgnoreCase);

            /* Now build tree-view */
            List<SyncItemTreeNode> rootNodes = allNodes.Where(n => String.IsNullOrEmpty(n.LocalPath)).
                    Union(allNodes.Where(n => !String.IsNullOrEmpty(n.LocalPath)).
                    Where(n => {
                        // Example: if localFolders holds C:\A, then C:\A\f.txt is not a root,
                        // while C:\B\g.txt is one when C:\B has no folder node.
                        DirectoryInfo info = new DirectoryInfo(n.LocalPath);
                        DirectoryInfo parent = info.Parent;
                        if (parent == null)
                        {
                            return true;
                        }
                        return !localFolders.ContainsKey(parent.FullName);
                    })).ToList();

            // Parent is found with Path.GetDirectoryName and TryGetValue. When there is no
            // matching folder node, parentNode stays null and so does Parent.
            foreach (SyncItemTreeNode node in allNodes)
            {
                if (!String.IsNullOrEmpty(node.LocalPath))
                {
                    /* let's find parents */
                    string parentPath = Path.GetDirectoryName(node.LocalPath);
                    if (parentPath != null)
                    {
                        SyncItemTreeNode parentNode = null;
                        localFolders.TryGetValue(parentPath, out parentNode);
                        node.Parent = parentNode;
                    }
                }

            }
            // Only the roots are returned; the rest of the tree hangs on the Parent values set
            // above.
            return rootNodes;
        }

        /// <summary>
        /// Steps both paths up together and yields one pair per level until either side has no
        /// parent. Pairs are matched by depth from the item, not by folder name.
        /// </summary>
        private static IEnumerable<FolderMap> GetParentMaps(SyncJobDetail item)
        {
            DirectoryInfo local = new DirectoryInfo(item.LocalPath);
            DirectoryInfo remote = new DirectoryInfo(item.RemotePath);

            while (true)
            {
                local = local.Parent;
                remote = remote.Parent;

                if (local == null || remote == null)
                {
                    break;
                }
                yield return new FolderMap(local.FullName, remote.FullName);
            }
        }

        int currentOperationCount;
        List<SyncJobDetail> details;
        public int CurrentOperationCount
        {
            get
            {
                return currentOperationCount;
            }
            set
            {
                currentOperationCount = value;
                OnPropertyChanged("CurrentOperationCount");
            }
        }
        /// <summary>
        /// Called when the user confirms the preview. It hooks Progress, optionally opens a
        /// non-modal activity window bound to this view model, and saves SkipPreview as a setting.
        /// Last, it sets initSync so the blocked Preview handler returns with cancelSync false.
        /// </summary>
        public void StartSync()
        {
            this.cancelSync = false;
            this.syncJob.Progress += new EventHandler<SyncJobProgressEventArgs>(syncJob_Progress);
            if (Settings.Default.ShowSyncProgressTab)
            {
                SyncActivityView view = new SyncActivityView();
                view.DataContext = this;
                view.Show();
            }
            if (SkipPreview)
            {
                Settings s = Settings.Default;
                s.SkipSyncPreview = true;
                s.Save();
            }
            // Set last, so Progress is hooked before the Preview handler is released.
            this.initSync.Set();
        }
        public bool SkipPreview
        {
            get;
            set;
        }

        private string currentFileName;
        public string CurrentFileName
        {
            get
            {
                return currentFileName;
            }
            set
            {
                currentFileName = value;
                OnPropertyChanged("CurrentFileName");
            }
        }
        private long currentFileProgress;
        public long CurrentFileProgress
        {
            get
            {
                return currentFileProgress;
            }
            set
            {
                currentFileProgress = value;
                OnPropertyChanged("CurrentFileProgress");
            }
        }

        string lastFilename;
        /// <summary>
        /// Counts one operation whenever the reported file name changes. Example: reports for a, a,
        /// b, a give a count of 3, since only back-to-back repeats are merged.
        /// </summary>
        private void syncJob_Progress(object sender, SyncJobProgressEventArgs args)
        {
            // Passing the flag on each report lets CancelSync stop a job that is already
            // transferring.
            args.CancelSync = this.cancelSync;
            CurrentFileName = args.FileName;
            CurrentFileProgress = args.ProgressByteCount;
            if (lastFilename != args.FileName)
            {
                lastFilename = args.FileName;
                ++CurrentOperationCount;
            }
        }

        /// <summary>
        /// The flag is set before initSync is released, so a Preview handler waiting there returns
        /// args.CancelSync true.
        /// </summary>
        public void CancelSync()
        {
            this.cancelSync = true;
            this.syncJob.CancelSync();
            initSync.Set(); // if still preview, break from that wait
        }


        public ObservableCollection<SyncItemTreeNode> SyncJobDetails
        {
            get;
            private set;
        }
        public Visibility ErrorPanelVisibility
        {
            get
            {
                if (syncJob.State == SyncJobState.Failed)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }
        public Visibility PreviewPendingMessageVisibility
        {
            get
            {
                // Visible in the states before the preview loads. LoadingPreview switches over to
                // PreviewDataVisibility.
                if (syncJob.State == SyncJobState.Initialized ||
                    syncJob.State == SyncJobState.ConnectedToRemote ||
                    syncJob.State == SyncJobState.ConnectingToRemote)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }
        public Visibility PreviewDataVisibility
        {
            get
            {
                if (syncJob.State == SyncJobState.LoadingPreview)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }
    }
}
