/*
 * Extension methods that append a sequence to a List or an ObservableRangeCollection. A null
 * source is skipped, so the destination stays unchanged.
 */
using System.Collections.Specialized;
using TheaterApp.Core.Helpers;

namespace TheaterApp.Core.Extensions
{
    public static class IEnumerableExtensions
    {
        public static void AddTo<T>(this IEnumerable<T> source, List<T> destination)
        {
            if (source != null) {
                destination.AddRange(source);
            }
        }
        public static void AddTo<T>(this IEnumerable<T> source, ObservableRangeCollection<T> destination)
        {
            if (source != null)
            {
                // Passes the Add action as the change notification for the whole inserted range.
                destination.AddRange(source, NotifyCollectionChangedAction.Add);
            }
        }
    }
}
