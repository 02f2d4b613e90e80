using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using System;
using System.Collections.Generic;
using SytaRio.Core.Entities;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.Core.Services
{
    /// <summary>
    /// Generic shared implementation for any user-curated list of recent items persisted
    /// on <see cref="AppSettings"/>.
    /// Each consumer supplies the <see cref="AppSettings"/> getter/setter lambdas at
    /// construction. Items are deduplicated by <see cref="IRecentItem.DedupKey"/>.
    /// </summary>
    public class RecentItemsService<T> : IRecentItemsService<T> where T : class, IRecentItem
    {
        /// <summary>
        /// Resolved at construction, so the settings service must be registered before any instance
        /// is created.
        /// </summary>
        private readonly ISettingsService<AppSettings> _settingsService = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();
        private readonly Func<AppSettings, List<T>?> _getList;
        private readonly Action<AppSettings, List<T>> _setList;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecentItemsService{T}"/> class.
        /// </summary>
        /// <param name="getList">
        /// Delegate that returns the underlying list reference on the current settings singleton.
        /// May return null if the list has not yet been initialized; the service treats
        /// null as an empty list.
        /// </param>
        /// <param name="setList">
        /// Delegate that assigns the supplied list to the corresponding property on the
        /// settings singleton. The service always passes a non-null list.
        /// </param>
        public RecentItemsService(
            Func<AppSettings, List<T>?> getList,
            Action<AppSettings, List<T>> setList)
        {
            _getList = getList;
            _setList = setList;
        }

        /// <inheritdoc/>
        public IReadOnlyList<T> Get() => _getList(_settingsService.Settings) ?? new List<T>();

        /// <inheritdoc/>
        public void Add(T item)
        {
            if (item == null)
            {
                return;
            }

            string? key = item.DedupKey;

            if (key == null)
            {
                return;
            }

            // A null list becomes a fresh list that the setter later attaches, so the first add
            // creates the stored list.
            List<T> list = _getList(_settingsService.Settings) ?? new List<T>();

            // Dedup-with-promote: remove every existing entry whose DedupKey matches
            // the incoming item before inserting at the head. RemoveAll also handles
            // multiple existing entries with the same key.
            list.RemoveAll(existing => existing.DedupKey == key);

            // Newest first: an item re-added moves to the head rather than keeping its old
            // position.
            list.Insert(0, item);

            // Caps the list at ten; with eleven entries after the insert, the oldest one at index
            // ten is dropped.
            if (list.Count > 10)
            {
                list.RemoveRange(10, list.Count - 10);
            }

            // Assigning back is needed when the list was freshly created; otherwise it is the same
            // reference.
            _setList(_settingsService.Settings, list);
            _settingsService.Save();
        }

        /// <inheritdoc/>
        public void Remove(T item)
        {
            if (item == null)
            {
                return;
            }

            // No setter call here: removal edits the stored list in place, and a missing list
            // means nothing to remove.
            List<T>? list = _getList(_settingsService.Settings);

            if (list == null)
            {
                return;
            }

            string? key = item.DedupKey;

            if (key == null)
            {
                return;
            }

            // Removes every entry sharing the key, matching how Add deduplicates.
            list.RemoveAll(existing => existing.DedupKey == key);
            _settingsService.Save();
        }

        /// <inheritdoc/>
        public void Clear()
        {
            // Stores an empty list rather than null, so later reads see an initialized list.
            _setList(_settingsService.Settings, new List<T>());
            _settingsService.Save();
        }
    }
}
