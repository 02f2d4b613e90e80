/*
 * Shows a list of direction items supplied through the navigation parameter and reports the chosen
 * one through a callback. Initialize copies the callback and the list; Select navigates back first
 * and only then invokes the callback with this view model and the picked item.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Entities;
using SytaRio.Core.Localization;
using MvvmCross.Commands;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.Core.ViewModels
{
    public class DirectionPickerViewModel : BaseViewModel
    {
        public class Parameter
        {
            public List<DirectionItem> Directions { get; set; }
            /// <summary>
            /// JsonIgnore keeps the delegate out of JSON serialization of the parameter; only
            /// Directions is serialized.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public Func<DirectionPickerViewModel, DirectionItem,  Task> OnDirectionPicked { get; set; }
        }

        private Func<DirectionPickerViewModel, DirectionItem, Task> _onDirectionPicked;

        public string Title => AppStrings.DirectionPickerViewTitle;
        public string MainActionTitle => AppStrings.Close;

        public SmartCollection<DirectionItem> Directions { get; } = new SmartCollection<DirectionItem>();

        public MvxAsyncCommand<DirectionItem> SelectCommand { get; }

        public DirectionPickerViewModel()
        {
            SelectCommand = new MvxAsyncCommand<DirectionItem>(Select);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            var parameter = GetParameter<Parameter>();
            // The callback may be null; Select checks for that before calling it.
            _onDirectionPicked = parameter.OnDirectionPicked;
            Directions.Reset(parameter.Directions);
        }
        private async Task Select(DirectionItem item)
        {
            // The back navigation is awaited before the callback, so the callback runs after the
            // picker has been closed.
            await NavigateBack.ExecuteAsync();

            if (_onDirectionPicked != null)
                await _onDirectionPicked(this, item);
        }
    }

    /// <summary>
    /// Plain data holder with string properties only and no validation.
    /// </summary>
    public class DirectionItem
    {
        public string DirectionId { get; set; }
        public string DirectionName { get; set; }
        public string RouteId { get; set; }
        public string RouteNumber { get; set; }
        public string RouteColor { get; set; }
    }
}
