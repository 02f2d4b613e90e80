/*
 * Bulk updates go straight to the inner Items list, which raises no per-item events, and end with
 * one Count, indexer and Reset notification, so bound views reload once.
 */
namespace ALVETRA.Xamarin.Core.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// Observable list whose bulk changes raise a single reset notification.
    /// </summary>
    public class SmartCollection<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Items.Add(item);
            }

            RaiseReset();
        }

        public void Reset(IEnumerable<T> items)
        {
            // Clearing Items raises nothing; the single reset from AddRange covers the clear as
            // well.
            Items.Clear();
            AddRange(items);
        }

        public void ForEach(Action<T> action)
        {
            foreach (var item in Items)
            {
                // The action must not add or remove items while the list is being walked.
                action(item);
            }
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
