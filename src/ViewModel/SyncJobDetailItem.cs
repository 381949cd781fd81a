/*
 * Wraps one SyncJobDetail for display, passing through its folder flag and operation and showing
 * the file names of its local and remote paths.
 */
using Intel.FileSync;
using System.IO;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
	public class SyncJobDetailItem
	{
		public SyncJobDetail Detail { get; private set; }

		public bool IsFolder
		{
			get
			{
				return Detail.IsFolder;
			}
		}

		public SyncOperation Operation
		{
			get
			{
				return Detail.Operation;
			}
		}

		public string LocalName
		{
			get
			{
				// A null or empty path shows five question marks instead of a name.
				return !string.IsNullOrEmpty(Detail.LocalPath) ? Path.GetFileName(Detail.LocalPath) : "?????";
			}
		}

		public string RemoteName
		{
			get
			{
				return !string.IsNullOrEmpty(Detail.RemotePath) ? Path.GetFileName(Detail.RemotePath) : "?????";
			}
		}

		public SyncJobDetailItem(SyncJobDetail detail)
		{
			Detail = detail;
		}
	}
}
