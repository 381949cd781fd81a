/*
 * Pairs two non-null strings, L and R, as a value whose equality needs both strings to match, so
 * it can serve as a key in hash-based collections.
 */
using System;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
	internal class FolderMap
	{
		public FolderMap(string l, string r)
		{
			if (l == null || r == null)
			{
				throw new ArgumentNullException();
			}
			L = l; R = r;
		}
		public string L { get; private set; }
		public string R { get; private set; }
		public override int GetHashCode()
		{
			// Equal pairs give equal hashes; a pair with L and R swapped also hashes the same but
			// is not equal.
			return L.GetHashCode() ^ R.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (!(obj is FolderMap)) return false;
			return Equals((FolderMap)obj);
		}

		public bool Equals(FolderMap obj)
		{
			return L == obj.L && R == obj.R;
		}
	}
}
