// Stand-in for Intel.FileSync, the briefcase sync library. The local part is real: briefcases
// (a name and items with a local path and a folder flag) and the sync job kept per device UID
// (its direction, conflict choice and briefcases) are stored in a file under the user's
// application data, and Register and SetCredentials record the user and the sync security (a
// user name and a password hash) there; DeleteCredentials removes that security. The remote part
// is plain: InitiateSync can't reach another PC here, so it raises Initialized, then Preview with
// Error set, and the job ends Failed; no PC offers a sync, so SyncRequested is never raised. Only
// the members that CCDash calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Intel.FileSync
{
    public enum SyncDirection { BIDIRECTIONAL, TO_REMOTE, TO_LOCAL }

    public enum SyncConflictResolution { ReplaceWithLocal, ReplaceWithRemote, Rename, Skip }

    public enum SyncJobState { Initialized, ConnectingToRemote, ConnectedToRemote, LoadingPreview, Completed, Failed }

    public enum SyncOperation
    {
        None, LEFT_TO_RIGHT_CREATE, RIGHT_TO_LEFT_CREATE, LEFT_TO_RIGHT_DELETE, RIGHT_TO_LEFT_DELETE,
        LEFT_TO_RIGHT_OVERWRITE, RIGHT_TO_LEFT_OVERWRITE, LEFT_TO_RIGHT_RENAME, RIGHT_TO_LEFT_RENAME
    }

    /// <summary>One file or folder of a briefcase.</summary>
    public class BriefcaseItem
    {
        public BriefcaseItem(string localPath, string remotePath, bool isFolder)
        {
            LocalPath = localPath;
            RemotePath = remotePath;
            IsFolder = isFolder;
        }

        public string LocalPath { get; set; }
        public string RemotePath { get; private set; }
        public bool IsFolder { get; private set; }
    }

    /// <summary>A named set of files and folders kept in step with other PCs.</summary>
    public class Briefcase
    {
        private readonly SyncManager manager;
        private readonly List<BriefcaseItem> items = new List<BriefcaseItem>();

        internal Briefcase(SyncManager manager, string name)
        {
            this.manager = manager;
            Name = name;
        }

        public string Name { get; private set; }

        public IEnumerable<BriefcaseItem> Items { get { return items.AsReadOnly(); } }

        public void Rename(string name)
        {
            if (manager.GetBriefcases().Any(b => b != this && string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new InvalidOperationException("A briefcase named " + name + " already exists.");
            }
            Name = name;
            manager.Save();
        }

        public void AddItem(string path, bool isFolder)
        {
            if (!items.Any(i => string.Equals(i.LocalPath, path, StringComparison.OrdinalIgnoreCase)))
            {
                items.Add(new BriefcaseItem(path, Path.GetFileName(path.TrimEnd('\\', '/')), isFolder));
            }
        }

        internal void AddItem(BriefcaseItem item)
        {
            items.Add(item);
        }

        public void RemoveItem(BriefcaseItem item)
        {
            items.Remove(item);
        }

        public void Save()
        {
            manager.Save();
        }
    }

    public class SyncJobInitializedEventArgs : EventArgs
    {
        public SyncJob SyncJob { get; internal set; }
    }

    public class SyncJobPreviewEventArgs : EventArgs
    {
        public Exception Error { get; internal set; }
        public IEnumerable<SyncJobDetail> PreviewDetails { get; internal set; }
        public bool CancelSync { get; set; }
    }

    public class SyncJobProgressEventArgs : EventArgs
    {
        public string FileName { get; internal set; }
        public long ProgressByteCount { get; internal set; }
        public bool CancelSync { get; set; }
    }

    /// <summary>One change a sync will make.</summary>
    public class SyncJobDetail
    {
        public bool IsFolder { get; internal set; }
        public SyncOperation Operation { get; internal set; }
        public string LocalPath { get; internal set; }
        public string RemotePath { get; internal set; }
    }

    /// <summary>A sync between this PC and one other.</summary>
    public abstract class SyncJob
    {
        public SyncJobState State { get; protected set; }

        public event EventHandler<SyncJobInitializedEventArgs> Initialized;
        public event EventHandler<SyncJobPreviewEventArgs> Preview;
        public event EventHandler<SyncJobProgressEventArgs> Progress;

        /// <summary>Goes on from the preview; with no remote PC there is nothing to copy.</summary>
        public void StartSync()
        {
            if (State != SyncJobState.Failed)
            {
                State = SyncJobState.Completed;
            }
        }

        public void CancelSync()
        {
            State = SyncJobState.Failed;
        }

        protected void OnInitialized()
        {
            Initialized?.Invoke(this, new SyncJobInitializedEventArgs { SyncJob = this });
        }

        protected void OnPreview(SyncJobPreviewEventArgs e)
        {
            Preview?.Invoke(this, e);
        }
    }

    /// <summary>The side that starts a sync.</summary>
    public class MasterSyncJob : SyncJob
    {
        private readonly SyncManager manager;
        private readonly List<Briefcase> briefcases = new List<Briefcase>();
        private SyncDirection direction;
        private SyncConflictResolution conflictResolution;

        internal MasterSyncJob(SyncManager manager, string deviceUID)
        {
            this.manager = manager;
            DeviceUID = deviceUID;
        }

        public string DeviceUID { get; private set; }

        public IEnumerable<Briefcase> Briefcases { get { return briefcases.AsReadOnly(); } }

        public SyncDirection SyncDirection
        {
            get { return direction; }
            set { direction = value; manager.Save(); }
        }

        public SyncConflictResolution ConflictResolution
        {
            get { return conflictResolution; }
            set { conflictResolution = value; manager.Save(); }
        }

        public void AddBriefcase(Briefcase briefcase)
        {
            if (!briefcases.Contains(briefcase))
            {
                briefcases.Add(briefcase);
                manager.Save();
            }
        }

        public void RemoveBriefcase(Briefcase briefcase)
        {
            if (briefcases.Remove(briefcase))
            {
                manager.Save();
            }
        }

        internal void Load(SyncDirection syncDirection, SyncConflictResolution resolution, IEnumerable<Briefcase> list)
        {
            direction = syncDirection;
            conflictResolution = resolution;
            briefcases.AddRange(list);
        }

        /// <summary>Connects to the other PC; none can be reached here, so the preview reports the error.</summary>
        public void InitiateSync(string hostOrIp)
        {
            State = SyncJobState.Initialized;
            Task.Run(() =>
            {
                OnInitialized();
                State = SyncJobState.ConnectingToRemote;
                var error = new IOException("The sync service on " + hostOrIp + " can't be reached.");
                State = SyncJobState.Failed;
                OnPreview(new SyncJobPreviewEventArgs { Error = error, PreviewDetails = new SyncJobDetail[0] });
            });
        }
    }

    /// <summary>The side that answers a sync another PC started.</summary>
    public class SlaveSyncJob : SyncJob
    {
        internal SlaveSyncJob(IEnumerable<Briefcase> briefcases)
        {
            Briefcases = briefcases.ToList();
        }

        /// <summary>The briefcases the other PC offers.</summary>
        public IEnumerable<Briefcase> Briefcases { get; private set; }
    }

    /// <summary>The library's entry point: the user's briefcases, sync jobs and registration.</summary>
    public class SyncManager
    {
        private readonly string storePath;
        private readonly List<Briefcase> briefcases = new List<Briefcase>();
        private readonly Dictionary<string, MasterSyncJob> jobs = new Dictionary<string, MasterSyncJob>();

        public SyncManager()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Intel", "FileSync", "FileSync.xml"))
        {
        }

        public SyncManager(string storePath)
        {
            this.storePath = storePath;
            Load();
        }

        public bool IsRegistered { get; private set; }

        public bool Register(string firstName, string lastName, string email)
        {
            if (string.IsNullOrWhiteSpace(email) || !email.Contains("@"))
            {
                return false;
            }
            user = new XElement("User", new XAttribute("First", firstName ?? ""), new XAttribute("Last", lastName ?? ""), new XAttribute("Email", email));
            IsRegistered = true;
            Save();
            return true;
        }

        private XElement user;

        /// <summary>The user name of the sync security, or null when none is set.</summary>
        public string SyncUserName
        {
            get { return security == null ? null : (string)security.Attribute("User"); }
        }

        /// <summary>Sets the user name and password another PC must give to sync with this one.</summary>
        public void SetCredentials(string userName, string password)
        {
            security = new XElement("Security", new XAttribute("User", userName), new XAttribute("Hash", Hash(password)));
            Save();
        }

        /// <summary>Removes the sync security, so no user name and password are asked any more.</summary>
        public void DeleteCredentials()
        {
            security = null;
            Save();
        }

        /// <summary>True when the user name and password are those of the sync security.</summary>
        public bool CheckCredentials(string userName, string password)
        {
            return security != null && userName == SyncUserName && Hash(password) == (string)security.Attribute("Hash");
        }

        private XElement security;

        private static string Hash(string password)
        {
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(password ?? "")));
            }
        }

        public IEnumerable<Briefcase> GetBriefcases()
        {
            return briefcases.ToList();
        }

        public Briefcase CreateBriefcase(string name)
        {
            if (briefcases.Any(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new InvalidOperationException("A briefcase named " + name + " already exists.");
            }
            Briefcase briefcase = new Briefcase(this, name);
            briefcases.Add(briefcase);
            Save();
            return briefcase;
        }

        public void DeleteBriefcase(Briefcase briefcase)
        {
            briefcases.Remove(briefcase);
            foreach (MasterSyncJob job in jobs.Values)
            {
                job.RemoveBriefcase(briefcase);
            }
            Save();
        }

        public MasterSyncJob GetSyncJob(string deviceUID)
        {
            MasterSyncJob job;
            if (!jobs.TryGetValue(deviceUID, out job))
            {
                job = new MasterSyncJob(this, deviceUID);
                jobs[deviceUID] = job;
            }
            return job;
        }

        /// <summary>Names of the PCs that announce a sync service; none can be reached here.</summary>
        public IEnumerable<string> GetSyncDeviceNames()
        {
            return new string[0];
        }

        /// <summary>Raised when another PC offers a sync.</summary>
        public event EventHandler<SlaveSyncJobEventArgs> SyncRequested;

        internal void Save()
        {
            var root = new XElement("FileSync",
                briefcases.Select(b => new XElement("Briefcase", new XAttribute("Name", b.Name),
                    b.Items.Select(i => new XElement("Item", new XAttribute("Local", i.LocalPath ?? ""),
                        new XAttribute("Remote", i.RemotePath ?? ""), new XAttribute("Folder", i.IsFolder))))),
                jobs.Values.Select(j => new XElement("Job", new XAttribute("Device", j.DeviceUID), new XAttribute("Direction", j.SyncDirection),
                    new XAttribute("Conflict", j.ConflictResolution),
                    j.Briefcases.Select(b => new XElement("Briefcase", b.Name)))));
            if (user != null)
            {
                root.Add(user);
            }
            if (security != null)
            {
                root.Add(security);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(storePath));
            root.Save(storePath);
        }

        private void Load()
        {
            if (!File.Exists(storePath))
            {
                return;
            }
            XElement root = XElement.Load(storePath);
            foreach (XElement b in root.Elements("Briefcase"))
            {
                Briefcase briefcase = new Briefcase(this, (string)b.Attribute("Name"));
                foreach (XElement i in b.Elements("Item"))
                {
                    briefcase.AddItem(new BriefcaseItem((string)i.Attribute("Local"), (string)i.Attribute("Remote"), (bool)i.Attribute("Folder")));
                }
                briefcases.Add(briefcase);
            }
            foreach (XElement j in root.Elements("Job"))
            {
                MasterSyncJob job = new MasterSyncJob(this, (string)j.Attribute("Device"));
                job.Load((SyncDirection)Enum.Parse(typeof(SyncDirection), (string)j.Attribute("Direction")),
                    (SyncConflictResolution)Enum.Parse(typeof(SyncConflictResolution), (string)j.Attribute("Conflict")),
                    j.Elements("Briefcase").Select(n => briefcases.FirstOrDefault(b => b.Name == n.Value)).Where(b => b != null));
                jobs[job.DeviceUID] = job;
            }
            user = root.Element("User");
            IsRegistered = user != null;
            security = root.Element("Security");
        }
    }

    public class SlaveSyncJobEventArgs : EventArgs
    {
        public SlaveSyncJob SyncJob { get; internal set; }
    }
}
