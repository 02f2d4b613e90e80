/*
 * Reads today's local log file as one JSON record per line, keeps the records newest first, and
 * shows them filtered by log type. When the view is created, Load runs on the main thread. It
 * parses the lines into a temporary list, replaces Log with it, and reapplies the current filter,
 * which raises Title, CurrentFilter and FilteredLog. Filters maps -1 to "All" and each
 * LocalLogType value to its string value, and the string command maps a display name back to its
 * key. IsLoading follows a JobsScope named after Load, so CanLoad refuses a second load while one
 * is running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using MvvmCross;
using MvvmCross.Commands;
using Newtonsoft.Json;
using SytaRio.Core.Common;

namespace SytaRio.Core.ViewModels
{
    public class DiagnosticViewModel : BaseViewModel
    {
        /// <summary>
        /// The date is appended as yyyyMMdd with no separator or extension, so the name changes at
        /// midnight.
        /// </summary>
        private string TodaysLogName => $"{"info-log"}{DateTime.Today:yyyyMMdd}";

        private IFileService _fileService = Mvx.IoCProvider.Resolve<IFileService>();
        /// <summary>
        /// Filter treats any negative key as no filtering, so -1 can never collide with a real log
        /// type.
        /// </summary>
        private KeyValuePair<int, string> _defaultFilter = new KeyValuePair<int, string>(-1, "All");

        public bool IsLoading => JobsScope.IsJobActive(nameof(Load));

        /// <summary>
        /// When the "All" filter is selected the title shows today's date; otherwise it shows the
        /// selected filter's name.
        /// </summary>
        public string Title => CurrentFilter.Key == _defaultFilter.Key ? DateTime.Today.ToString("yyyy-MM-dd") : CurrentFilter.Value;

        /// <summary>
        /// Holds every parsed entry sorted newest first; FilteredLog is this same list instance
        /// when no type filter applies.
        /// </summary>
        private List<LocalLog> Log { get; } = new List<LocalLog>();

        public Dictionary<int, string> Filters { get; } = new Dictionary<int, string>();

        public KeyValuePair<int, string> CurrentFilter { get; private set; }

        public MvxAsyncCommand LoadCommand { get; }

        public MvxAsyncCommand ShareLogCommand { get; }

        public MvxAsyncCommand<string> FilterCommand { get; }

        public List<LocalLog> FilteredLog { get; private set; }

        public DiagnosticViewModel()
        {
            SetupFilter();

            LoadCommand = new MvxAsyncCommand(
                execute: Load,
                canExecute: CanLoad);

            ShareLogCommand = new MvxAsyncCommand(
                execute: ShareLog);

            FilterCommand = new MvxAsyncCommand<string>(
                execute: Filter);
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            InvokeOnMainThreadAsync(async () =>
            {
                // The CanExecute check stops a second load from starting while IsLoading is still
                // true.
                if (LoadCommand.CanExecute())
                    await LoadCommand.ExecuteAsync(false);
            });
        }

        private void SetupFilter()
        {
            CurrentFilter = _defaultFilter;

            Filters.Add(_defaultFilter.Key, _defaultFilter.Value);

            // Filters.Add throws on a duplicate key, so each enum value's integer must be distinct
            // and must not be -1.
            foreach (LocalLogType type in EnumExtensions.GetAllItems<LocalLogType>())
            {
                Filters.Add((int)type, type.GetStringValue());
            }
        }

        private async Task Filter(int filter)
        {
            // The indexer throws KeyNotFoundException for a key that is not in Filters.
            CurrentFilter = new KeyValuePair<int, string>(filter, Filters[filter]);

            LocalLogType infoLogType = (LocalLogType)filter;

            // For example, -1 returns Log itself, while a type's integer builds a new list with
            // only the entries of that type.
            FilteredLog = filter < 0 ? Log : Log.Where(i => i.Type == infoLogType).ToList();

            await RaisePropertyChanged(() => Title);
            await RaisePropertyChanged(() => CurrentFilter);
            await RaisePropertyChanged(() => FilteredLog);
        }

        private async Task Filter(string filter)
        {
            // First throws InvalidOperationException when no filter has this display name.
            await Filter(Filters.First(i => i.Value == filter).Key);
        }

        private bool CanLoad() => !IsLoading;

        private async Task Load()
        {
            try
            {
                // While this scope is open, IsLoading reads true; raising the property and
                // RaiseCanExecuteChanged push that state to bindings and the command.
                using (new JobsScope(nameof(Load)))
                {
                    await RaisePropertyChanged(() => IsLoading);
                    LoadCommand.RaiseCanExecuteChanged();

                    var fileData = new List<LocalLog>();

                    using (var logStream = _fileService.OpenRead(TodaysLogName))
                    {
                        // A null stream means there is no log for today; Log and FilteredLog stay
                        // as they were, and the finally block still runs.
                        if (logStream == null)
                            return;

                        using (var logReader = new StreamReader(logStream))
                        {
                            int lineIndex = 0;
                            string record = null;

                            while (logReader.Peek() >= 0)
                            {
                                try
                                {
                                    // lineIndex counts from 1, so the trace message points at the
                                    // line as it appears in the file.
                                    record = await logReader.ReadLineAsync();
                                    lineIndex++;
                                    var item = JsonConvert.DeserializeObject<LocalLog>(record);

                                    // A line that deserializes to null makes Setup throw; like any
                                    // unparsable line, it is logged and skipped, and the remaining
                                    // lines still load.
                                    item.Setup();
                                    fileData.Add(item);
                                }
                                catch (Exception e)
                                {
                                    Logger.LogTrace($"Can't read log line {lineIndex}: {record} | {e.GetType()}: {e.Message}");
                                }
                            }
                        }
                    }

                    // Log is only replaced after the whole file has been read, so an exception
                    // while opening or reading leaves the previous entries in place.
                    Log.Clear();
                    Log.AddRange(fileData.OrderByDescending(i => i.Timestamp));

                    // Reapplying the current filter keeps the user's selection across reloads.
                    await Filter(CurrentFilter.Key);
                }
            }
            finally
            {
                // The scope has already been disposed here, so IsLoading now reads false and the
                // command becomes executable again.
                await RaisePropertyChanged(() => IsLoading);
                LoadCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task ShareLog()
        {
            await Share.RequestAsync(new ShareFileRequest(
                new ShareFile(_fileService.NativePath(TodaysLogName))));
        }
    }
}
