using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Model
{
    /// <summary>
    /// Keeps the favourite devices and the favourite folders (groups) they are filed in. Folder 0
    /// is the root; a device is a favourite while it is filed in at least one folder. Every change
    /// is handed to the save callback as text and raised through FavoriteInfoChanged.
    /// </summary>
    public class FavoritesManager
    {
        /// <summary>
        /// The id of the root favourites folder.
        /// </summary>
        public const int RootFolderId = 0;

        private readonly Dictionary<int, string> folders = new Dictionary<int, string>();
        private readonly Dictionary<string, string> deviceNames = new Dictionary<string, string>();
        private readonly List<Tuple<string, int>> filed = new List<Tuple<string, int>>();
        private readonly Action<string> save;

        /// <summary>
        /// Loads the favourites saved by an earlier run.
        /// </summary>
        /// <param name="data">The text given to the save callback before, or null or empty.</param>
        /// <param name="save">Called with the new text after each change.</param>
        public FavoritesManager(string data, Action<string> save)
        {
            this.save = save;
            if (!string.IsNullOrEmpty(data))
            {
                XElement root = XElement.Parse(data);
                foreach (XElement f in root.Elements("Folder"))
                {
                    folders[(int)f.Attribute("Id")] = (string)f.Attribute("Name");
                }
                foreach (XElement d in root.Elements("Device"))
                {
                    deviceNames[(string)d.Attribute("Uid")] = (string)d.Attribute("Name");
                    filed.Add(Tuple.Create((string)d.Attribute("Uid"), (int)d.Attribute("Folder")));
                }
            }
        }

        /// <summary>
        /// Occurs when a favourite or a folder changes.
        /// </summary>
        public event FavoriteInfoChangedDelegate FavoriteInfoChanged;

        /// <summary>
        /// Gets the folders other than the root, by id.
        /// </summary>
        public IDictionary<int, string> Folders
        {
            get { return folders; }
        }

        /// <summary>
        /// Gets the ids of the folders a device is filed in.
        /// </summary>
        public IEnumerable<int> GetFavoriteFolderIdsForDevice(string ccDeviceUID)
        {
            return filed.Where(t => t.Item1 == ccDeviceUID).Select(t => t.Item2).ToList();
        }

        /// <summary>
        /// Gets the ids of the devices filed in a folder.
        /// </summary>
        public IEnumerable<string> GetFavoriteDevices(int folderId)
        {
            return filed.Where(t => t.Item2 == folderId).Select(t => t.Item1).ToList();
        }

        /// <summary>
        /// Gets the name a favourite device had when it was last seen.
        /// </summary>
        public string GetFavoriteDeviceName(string ccDeviceUID)
        {
            string name;
            return deviceNames.TryGetValue(ccDeviceUID, out name) ? name : ccDeviceUID;
        }

        /// <summary>
        /// Gets whether a device is a favourite.
        /// </summary>
        public bool IsFavorite(string ccDeviceUID)
        {
            return filed.Any(t => t.Item1 == ccDeviceUID);
        }

        /// <summary>
        /// Makes a device a favourite in the root folder, or stops it being a favourite.
        /// </summary>
        public void ToggleFavorite(DeviceNode node)
        {
            ToggleFavorite(node.Device.CCDeviceUID, node.DisplayName);
            Changed(RefreshFavoriteReason.DeviceFavoriteSettingToggled, node);
        }

        /// <summary>
        /// Makes a device a favourite in the root folder, or stops it being one; returns whether it is one now.
        /// </summary>
        public bool ToggleFavorite(string ccDeviceUID, string name)
        {
            if (IsFavorite(ccDeviceUID))
            {
                filed.RemoveAll(t => t.Item1 == ccDeviceUID);
                deviceNames.Remove(ccDeviceUID);
                return false;
            }
            deviceNames[ccDeviceUID] = name;
            filed.Add(Tuple.Create(ccDeviceUID, RootFolderId));
            return true;
        }

        /// <summary>
        /// Creates a folder and returns its id.
        /// </summary>
        public int CreateFolder(string name)
        {
            int id = folders.Count == 0 ? 1 : folders.Keys.Max() + 1;
            folders[id] = name;
            Changed(RefreshFavoriteReason.FavoriteFolderCreated, null);
            return id;
        }

        /// <summary>
        /// Renames a folder.
        /// </summary>
        public void RenameFolder(int folderId, string name)
        {
            folders[folderId] = name;
            Changed(RefreshFavoriteReason.FavoriteFolderRenamed, null);
        }

        /// <summary>
        /// Deletes a folder. Its devices are kept as favourites in the root folder, or dropped from
        /// the favourites unless another folder still holds them.
        /// </summary>
        public void DeleteFolder(int folderId, bool keepFavorites)
        {
            List<string> devices = GetFavoriteDevices(folderId).ToList();
            filed.RemoveAll(t => t.Item2 == folderId);
            folders.Remove(folderId);
            foreach (string uid in devices)
            {
                if (keepFavorites && !filed.Contains(Tuple.Create(uid, RootFolderId)))
                {
                    filed.Add(Tuple.Create(uid, RootFolderId));
                }
                else if (!IsFavorite(uid))
                {
                    deviceNames.Remove(uid);
                }
            }
            Changed(RefreshFavoriteReason.FavoriteFolderRemoved, null);
        }

        /// <summary>
        /// Files a favourite device in another folder too; returns false when it is there already.
        /// </summary>
        public bool CopyDevice(string ccDeviceUID, int toFolderId)
        {
            Tuple<string, int> entry = Tuple.Create(ccDeviceUID, toFolderId);
            if (filed.Contains(entry))
            {
                return false;
            }
            filed.Add(entry);
            return true;
        }

        /// <summary>
        /// Moves a favourite device from one folder to another.
        /// </summary>
        public void MoveDevice(string ccDeviceUID, int fromFolderId, int toFolderId)
        {
            filed.Remove(Tuple.Create(ccDeviceUID, fromFolderId));
            CopyDevice(ccDeviceUID, toFolderId);
        }

        /// <summary>
        /// Files a favourite device in the root folder too (a Ctrl-drop on the Back button).
        /// </summary>
        public void CopyFavoriteDeviceToFavoriteRootFolder(DeviceNode node)
        {
            CopyDevice(node.Device.CCDeviceUID, RootFolderId);
            Changed(RefreshFavoriteReason.FavoriteDeviceCopiedToRootFolder, node);
        }

        /// <summary>
        /// Moves a favourite device from a folder to the root folder (a drop on the Back button).
        /// </summary>
        public void MoveFavoriteDeviceToFavoriteRootFolder(DeviceNode node, int sourceFolderId)
        {
            MoveDevice(node.Device.CCDeviceUID, sourceFolderId, RootFolderId);
            Changed(RefreshFavoriteReason.FavoriteDeviceMovedToRootFolder, node);
        }

        /// <summary>
        /// Files a favourite device in a group too (the device menu's Copy to Group).
        /// </summary>
        public void CopyFavoriteDeviceToFavoriteFolder(DeviceNode node, int folderId)
        {
            CopyDevice(node.Device.CCDeviceUID, folderId);
            Changed(RefreshFavoriteReason.FavoriteDeviceCopiedToFavoriteFolder, node);
        }

        /// <summary>
        /// Moves a favourite device from a folder to a group (the device menu's Move to Group).
        /// </summary>
        public void MoveFavoriteDeviceToFavoriteFolder(DeviceNode node, int sourceFolderId, int folderId)
        {
            MoveDevice(node.Device.CCDeviceUID, sourceFolderId, folderId);
            Changed(RefreshFavoriteReason.FavoriteDeviceMovedToFavoriteFolder, node);
        }

        /// <summary>
        /// Gives the current favourites as the text the constructor reads.
        /// </summary>
        public override string ToString()
        {
            return new XElement("Favorites",
                folders.Select(f => new XElement("Folder", new XAttribute("Id", f.Key), new XAttribute("Name", f.Value ?? ""))),
                filed.Select(t => new XElement("Device", new XAttribute("Uid", t.Item1),
                    new XAttribute("Name", GetFavoriteDeviceName(t.Item1)), new XAttribute("Folder", t.Item2)))).ToString();
        }

        private void Changed(RefreshFavoriteReason reason, DeviceNode node)
        {
            if (save != null)
            {
                save(ToString());
            }
            if (FavoriteInfoChanged != null)
            {
                FavoriteInfoChanged(reason, node);
            }
        }
    }
}
