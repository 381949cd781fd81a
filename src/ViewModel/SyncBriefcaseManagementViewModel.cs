/*
 * Edits the contents of one briefcase: the constructor copies its items into view-model lists,
 * AddFolder, AddFile and DeleteItem change those lists, and Save writes them back to the
 * briefcase. BriefcaseItems holds every item, while Folders and Files split the same objects by
 * IsFolder, so all three are changed together. After each change a background work item totals the
 * files, folders and bytes under the listed paths and publishes the text through
 * FileNodeListSummary, and UpdateUI refreshes the properties that depend on the item count.
 */
using Intel.FileSync;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.IO;
using System.Threading;
using System.Collections.Generic;
namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    internal class SyncBriefcaseManagementViewModel : ViewModelBase
    {
        public ObservableCollection<SyncBriefcaseItemViewModel> Folders { get; private set; }
        public ObservableCollection<SyncBriefcaseItemViewModel> Files { get; private set; }
        public ObservableCollection<SyncBriefcaseItemViewModel> BriefcaseItems { get; private set; }
        private SyncBriefcaseViewModel briefcaseVM;

        public SyncBriefcaseManagementViewModel(SyncBriefcaseViewModel briefcaseVM)
        {
            Folders = new ObservableCollection<SyncBriefcaseItemViewModel>();
            Files = new ObservableCollection<SyncBriefcaseItemViewModel>();
            BriefcaseItems = new ObservableCollection<SyncBriefcaseItemViewModel>();

            this.briefcaseVM = briefcaseVM;
            // With no briefcase yet, the lists start empty and Save creates one.
            if (this.briefcaseVM.Briefcase != null)
            {
                foreach (BriefcaseItem item in this.briefcaseVM.Briefcase.Items)
                {
                    var newItem = new SyncBriefcaseItemViewModel(item.LocalPath, item.IsFolder);
                    if (item.IsFolder)
                        Folders.Add(newItem);
                    else
                        Files.Add(newItem);
                    BriefcaseItems.Add(newItem);
                }

            }

            BeginUpdateFileSetMetrics();
        }

        public SyncBriefcaseViewModel BriefcaseViewModel
        {
            get
            {
                return briefcaseVM;
            }
        }

        public bool IsSaveButtonEnabled
        {
            get
            {
                return BriefcaseItems.Count > 0;
            }
        }

        private void UpdateUI()
        {
            // IsSaveButtonEnabled and ShowEmptyBriefcaseMsg are computed from BriefcaseItems.Count
            // and raise no notification themselves, so each edit calls this after changing the
            // lists.
            OnPropertyChanged("IsSaveButtonEnabled");
            OnPropertyChanged("ShowEmptyBriefcaseMsg");
        }

        public Visibility ShowEmptyBriefcaseMsg
        {
            get
            {
                if (BriefcaseItems.Count > 0)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        public void AddFolder(string path)
        {
            var newItem = new SyncBriefcaseItemViewModel(path, true);
            Folders.Add(newItem);
            BriefcaseItems.Add(newItem);

            BeginUpdateFileSetMetrics();

            UpdateUI();
        }

        public void AddFile(string path)
        {
            var newItem = new SyncBriefcaseItemViewModel(path, false);
            Files.Add(newItem);
            BriefcaseItems.Add(newItem);

            BeginUpdateFileSetMetrics();

            UpdateUI();
        }

        public void DeleteItem(SyncBriefcaseItemViewModel item)
        {
            // The item sits in only one of Files or Folders; removing it from both needs no check,
            // since Remove on a missing item just returns false.
            Files.Remove(item);
            Folders.Remove(item);
            BriefcaseItems.Remove(item);

            BeginUpdateFileSetMetrics();

            UpdateUI();
        }

        public void Save()
        {
            // Paths of the items being kept; any briefcase item whose LocalPath is not in this set
            // is removed below.
            var existingPaths = EnumerableEx.ToHashSet(BriefcaseItems.Select((item) => item.Path));

            Briefcase briefcase;
            if (briefcaseVM.Briefcase != null)
            {
                briefcase = briefcaseVM.Briefcase;
            }
            else
            {
                // The new briefcase is stored on briefcaseVM so later saves reuse it.
                briefcase = App.HomeViewModel.SyncViewModel.CreateNewBriefcase(briefcaseVM.Name);
                briefcaseVM.Briefcase = briefcase;
            }

            // Remove unused items
            foreach (var item in briefcase.Items.ToList())
            {
                // The loop runs over a ToList copy of briefcase.Items, since RemoveItem changes
                // that collection while it is walked.
                if (!existingPaths.Contains(item.LocalPath))
                {
                    briefcase.RemoveItem(item);
                }
            }

            // Add new items
            foreach (var item in BriefcaseItems)
            {
                // Every current item is passed to AddItem, including ones already in the
                // briefcase.
                briefcase.AddItem(item.Path, item.IsFolder);
            }

            briefcase.Save();
        }

        /************************
         * Recalculates overall statistics in the background.
         */
        private void BeginUpdateFileSetMetrics()
        {
            // Shows the new item count at once; the totals follow when the background work
            // finishes.
            FileNodeListSummary = string.Format("{0} items (updating...)", BriefcaseItems.Count);

            // Each call queues its own work item on copies of the lists taken here, on the UI
            // thread. Only the latest run writes its summary, so an older run finishing last
            // cannot overwrite a newer one.
            var folders = Folders.ToList();
            var files = Files.ToList();
            int run = ++metricsRun;
            ThreadPool.QueueUserWorkItem((obj) =>
            {
                FileSetMetrics metrics = CalculateFileSetMetrics(folders, files);

                // Placeholders are reordered: {3} is the item count, {1} the file count, {0} the
                // folder count and {2} the formatted total size, giving text such as "2 items
                // (total 5 files, 3 folders, ...)".
                string str = String.Format("{3} items (total {1} files, {0} folders, {2})",
                    metrics.FolderCount, metrics.FileCount, FileSizeFormatter.Format(metrics.TotalFileSize), BriefcaseItems.Count);

                if (run == metricsRun)
                {
                    FileNodeListSummary = str;
                }
            });
        }

        public String FileNodeListSummary
        {
            get
            {
                return fileNodeListSummary;
            }
            set
            {
                fileNodeListSummary = value;
                OnPropertyChanged("FileNodeListSummary");
            }
        }

        private string fileNodeListSummary;
        private int metricsRun;

        /// <summary>
        /// Runs on a background thread over copies of the lists, which the UI thread never
        /// changes. The catch returns the totals counted so far.
        /// </summary>
        private FileSetMetrics CalculateFileSetMetrics(List<SyncBriefcaseItemViewModel> folders, List<SyncBriefcaseItemViewModel> files)
        {
            FileSetMetrics metrics = new FileSetMetrics();
            try
            {
                // Folders are walked before single files; an exception thrown here skips every
                // remaining listed path.
                foreach (var folderVM in folders)
                {
                    var dirInfo = new DirectoryInfo(folderVM.Path);
                    RecurseMetrics(dirInfo, metrics);
                }

                foreach (var fileVM in files)
                {
                    var fileInfo = new FileInfo(fileVM.Path);
                    RecurseMetrics(fileInfo, metrics);
                }
            }
            catch (Exception e)
            {
            }
            return metrics;
        }

        /// <summary>
        /// Adds one file and its Length for an existing file, or counts an existing directory and
        /// then walks its subdirectories and files; paths that do not exist add nothing. A listed
        /// folder counts itself: a folder with one subfolder holding files of 100 and 50 bytes
        /// gives 2 folders, 2 files and 150 bytes.
        /// </summary>
        private void RecurseMetrics(FileSystemInfo item, FileSetMetrics metrics)
        {
            var fileInfo = item as FileInfo;

            if ((fileInfo != null) && fileInfo.Exists)
            {
                metrics.FileCount += 1;
                metrics.TotalFileSize += fileInfo.Length;
                return;
            }

            var dirInfo = item as DirectoryInfo;
            if ((dirInfo != null) && dirInfo.Exists)
            {
                metrics.FolderCount += 1;
                try
                {
                    // Subdirectories and files are enumerated in separate try blocks, so a failure
                    // listing one still lets the other be counted; entries counted before a
                    // failure stay in the totals.
                    var subdirs = dirInfo.EnumerateDirectories();
                    foreach (var subdir in subdirs)
                    {
                        RecurseMetrics(subdir, metrics);
                    }
                }
                catch (Exception e)
                {
                }
                try
                {
                    var subfiles = dirInfo.EnumerateFiles();
                    foreach (var subfile in subfiles)
                    {
                        RecurseMetrics(subfile, metrics);
                    }
                }
                catch (Exception e)
                {
                }
            }
        }
    }

    /// <summary>
    /// Mutable totals filled in place by RecurseMetrics; TotalFileSize is 64-bit so sizes above 2
    /// GB fit.
    /// </summary>
    public class FileSetMetrics
    {
        public int FolderCount;
        public int FileCount;
        public Int64 TotalFileSize;
    }
}
