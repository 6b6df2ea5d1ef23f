/*
 * Appends a sequence's items to an existing collection, keeping what it already holds.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace IXVEVO.Sda.Common
{
    public static class Utils
    {
        public static void CopyToCollection<T>(Collection<T> destination, IEnumerable<T> source)
        {
            // Either argument null: the call silently does nothing.
            if (destination == null || source == null)
            {
                return;
            }

            foreach (T item in source)
            {
                destination.Add(item);
            }
        }
    }
}
