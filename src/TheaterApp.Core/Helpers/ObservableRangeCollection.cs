/*
 * Extends ObservableCollection so a batch of items is appended straight to the inner Items list
 * and announced once, with a single Count change, one indexer change and one collection change,
 * instead of one of each per item.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TheaterApp.Core.Helpers
{
    /// <summary>
    /// An ObservableCollection that adds a range of items with one change notification.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add)
        {
            CheckReentrancy();

            int startIndex = Count;
            // Materialized once, so the source is enumerated a single time and the same list is
            // both appended and reported as the changed items.
            var changedItems = collection.ToList();
            changedItems.ForEach(Items.Add);

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(notificationMode == NotifyCollectionChangedAction.Reset
                ? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset)
                : new NotifyCollectionChangedEventArgs(notificationMode, changedItems, startIndex));
        }
    }
}
