/*
 * ObservableCollection that can add many items with a single change notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace SytaRio.Core
{
	public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
		public ObservableRangeCollection()
			: base()
        {
        }

		public ObservableRangeCollection(IEnumerable<T> collection)
			: base(collection)
        {
        }

		/// <summary>
		/// The sequence is enumerated twice, once to add and once by ToList for the event, so a
		/// lazy query runs twice. An empty sequence still raises one Add event with an empty list,
		/// and a null one throws.
		/// </summary>
		public void AddRange(IEnumerable<T> collection)
        {
			// Items are added to the inner list directly, bypassing InsertItem, so no per-item
			// CollectionChanged is raised.
			foreach (var item in collection)
                Items.Add(item);

			// Only one CollectionChanged notification is generated for all items added.

			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, collection.ToList()));
        }        
    }
}
