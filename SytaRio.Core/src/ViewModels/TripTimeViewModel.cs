using System;
using SytaRio.Core.Localization;
using MvvmCross.Commands;
using SytaRio.Core.Services;
using MvvmCross.Plugin.Messenger;
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core;
using MvvmCross.ViewModels;
using SytaRio.Core.Common;

namespace SytaRio.Core.ViewModels
{
    /// <summary>
    /// Represents the view model for managing trip time selection and configuration in the SytaRio application.
    /// </summary>
    /// <remarks>TripTimeViewModel provides properties and commands to support user interaction for selecting and applying trip time settings, such as departure or arrival,
    /// as well as handling related UI actions and notifications. It is typically used in conjunction with views that
    /// require time selection for transit planning or scheduling tasks.</remarks>
    public class TripTimeViewModel : BaseViewModel
    {
        private TripTimeType _tripTimeType;
        public MvxAsyncCommand SetTimeCommand { get; }
        public TripTimeType TripTimeType
        {
            get => _tripTimeType;
            set => SetProperty(ref _tripTimeType, value);
        }
        public DateTime TripDateTime
        {
            get => _tripDateTime;
            set => SetProperty(ref _tripDateTime, value);
        }
        /// <summary>
        /// Defaults to the local time when the view model is created, so an untouched picker
        /// applies the moment the screen opened rather than the moment Apply is pressed.
        /// </summary>
        private DateTime _tripDateTime = DateTime.Now;

        /// <summary>
        /// Gets the page title for the UI.
        /// </summary>
        public string Title { get; } = AppStrings.TripTimeViewTitle;
        /// <summary>
        /// Gets the title for the main action button displayed to the user.
        /// </summary>
        public string MainActionTitle { get; } = AppStrings.Apply;
        /// <summary>
        /// Gets the title text for the secondary action associated with the control.
        /// </summary>
        public string SecondaryActionTitle { get; } = AppStrings.Cancel;
        /// <summary>
        /// Initializes a new instance of the class and sets up the SetTimeCommand for handling time-setting operations.
        /// </summary>
        public TripTimeViewModel()
        {
            SetTimeCommand = new MvxAsyncCommand(SetTime);
        }    

        #region Async Bindings

        /// <summary>
        /// Invoked when an app is fully loaded and provides a parameter if supplied for the ViewModel presentation.
        /// </summary>
        /// <returns>An awaitable task.</returns>
        public override async Task Initialize()
        {
            await base.Initialize();

            // GetParameter is expected to return a TripTimeParameter here; both callbacks are
            // copied out so the view model keeps no reference to the parameter object itself.
            TripTimeParameter viewParams = GetParameter<TripTimeParameter>();
            _onCallback = viewParams.OnCallback;
            _onViewDisappeared = viewParams.OnViewDisappeared;
        }
       
        /// <summary>
        /// The disappear callback runs on a thread-pool task and is not awaited, so the view
        /// finishes disappearing without waiting for it, and any exception it throws is not
        /// observed here.
        /// </summary>
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            if (_onViewDisappeared != null)
            {
                Task.Run(async () =>
                {
                    await _onViewDisappeared?.Invoke(this, null);
                });
            }
        }

        /// <summary>
        /// Invokes the callback that applies the selected trip time.
        /// </summary>
        /// <returns>An awaitable task.</returns>
        private async Task SetTime()
        {
            // With no callback supplied, the Apply command completes without doing anything; the
            // selected TripTimeType and TripDateTime are only handed back through this callback.
            if(_onCallback != null)
            {
                await _onCallback?.Invoke(this, null);
            }
        }
        #endregion
        /// <summary>
        /// These delegates come only from the navigation parameter and may be null when the
        /// presenter supplies none.
        /// </summary>
        private Func<MvxViewModel, object, Task> _onCallback;
        private Func<MvxViewModel, object, Task> _onViewDisappeared;

        /// <summary>
        /// Represents parameters used to configure the timing and callback behavior for loading a trip in the
        /// application.
        /// </summary>
        /// <remarks>Inherit from this class to define custom trip loading parameters. Use the callback
        /// delegates to respond to view lifecycle events or to handle post-selection actions as needed.</remarks>
        public class TripTimeParameter : CallbackParameter
        {
            /// <summary>
            /// Gets or sets a callback that is invoked after the view has disappeared.
            /// </summary>
            /// <remarks>This callback receives the MvxViewModel instance and any additional context.</remarks>
            [Newtonsoft.Json.JsonIgnore]
            public Func<MvxViewModel, object, Task> OnViewDisappeared { get; set; }
        }
    }
}
