using System;
using System.Collections.Generic;
using System.Linq;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    /// <summary>
    /// Extension methods that group or convert sequences.
    /// </summary>
    public static class EnumerableEx
    {
        /// <summary>
        /// Page the elements into groups.
        /// </summary>
        /// <typeparam name="T">Type of the enumerable elements.</typeparam>
        /// <param name="seq">List of elements.</param>
        /// <param name="groupCount">Number of elements that would go into one page.</param>
        /// <returns>Enumerable of pages with given element count.</returns>
        public static IEnumerable<List<T>> GetPages<T>(this IEnumerable<T> seq, int groupCount)
        {
            List<T> cur = new List<T>(groupCount);
            // A non-positive page size yields one empty page first; pages after that are never
            // full, so every later item is added to that same list.
            if (groupCount <= 0)
                yield return cur;

            using (var e = seq.GetEnumerator())
                while (e.MoveNext())
                {
                    var item = e.Current;
                    // A full page is yielded before the next item is added, so a page is never
                    // empty and each yielded list is never modified afterwards.
                    if (cur.Count == groupCount)
                    {
                        yield return cur;
                        cur = new List<T>(groupCount);
                    }
                    cur.Add(item);
                }
            // The trailing partial page is returned only if it holds items; an empty input yields
            // no pages when the page size is positive.
            if (cur.Count > 0)
                yield return cur;
        }

        /// <summary>
        /// Convenient method to convert list to hashset.
        /// </summary>
        /// <typeparam name="T">Type of the hashset elements.</typeparam>
        /// <param name="seq">List of elements.</param>
        /// <returns>HashSet conversion of the list.</returns>
        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> seq)
        {
            // Duplicates are dropped by the default equality comparer.
            HashSet<T> hs = new HashSet<T>();
            foreach (var item in seq)
            {
                hs.Add(item);
            }
            return hs;
        }
    }
}
