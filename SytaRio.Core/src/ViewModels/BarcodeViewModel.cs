/*
 * Drives a fare barcode screen. It fetches a time-limited barcode from the barcode service, shows
 * it until shortly before it expires, then fetches a new one. One timer fires at the expiry point
 * and triggers regeneration, while a second ticks every second only to refresh the countdown
 * label. The barcode and its expiry are static, so a barcode that is still valid when the screen
 * reappears is reused rather than fetched again. Regeneration refreshes tokens, checks whether a
 * virtual card exists, and then either offers card creation or fetches the card, falling back to
 * an error state that retries after the update interval.
 */
using System;
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using static SytaRio.Core.Common.Constants;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;

namespace SytaRio.Core.ViewModels
{
    public class BarcodeViewModel : BaseViewModel
    {
        private bool _isOnline = true;
        private string _barcodeText = AppStrings.BarcodeViewInfo;
        private string _infoText = AppStrings.BarcodeViewInfo;
        private bool _isBarcodeTextVisible;
        private bool _isLoading;
        private bool _shouldCreateCard;
        private bool _hasLoggedBarcodeDisplay;
        /// <summary>
        /// Subtracted from each barcode lifetime so that the next fetch starts before the current
        /// barcode expires.
        /// </summary>
        private readonly TimeSpan _overlapInterval = TimeSpan.FromSeconds(3);
        /// <summary>
        /// Retry delay after a failed fetch.
        /// </summary>
        private readonly TimeSpan _updateInterval = TimeSpan.FromSeconds(10);
        private readonly IPlatformService _platformService = Mvx.IoCProvider.Resolve<IPlatformService>();
        private readonly ITimerService _timerService = Mvx.IoCProvider.Resolve<ITimerService>();
        /// <summary>
        /// Ticks once per second to refresh UpdateLabel; it is started in the constructor, not when
        /// the view appears.
        /// </summary>
        private readonly ITimerService _updateTimerService;
        private readonly IConnectivityService _connectivityService = Mvx.IoCProvider.Resolve<IConnectivityService>();
        private readonly IBarcodeService _barcodeService = Mvx.IoCProvider.Resolve<IBarcodeService>();
        private readonly IWebNavigatorService _webService = Mvx.IoCProvider.Resolve<IWebNavigatorService>();
        #region Binding

        public bool IsUpdateInfo => true;
        public string Title => AppStrings.BarcodeViewTitle;
        public string MainActionTitle => AppStrings.Close;
        public string SecondaryActionTitle => AppStrings.BarcodeViewGetHelp;
        public string HowItWorksTitle => AppStrings.BarcodeViewHowItWorks;
        public string CreateTransferCardTitle => AppStrings.BarcodeViewCreateTransferCard;
        public string FaqsTitle => AppStrings.BarcodeViewFaqs;

        public string UpdateLabel
        {
            get
            {
                // Whole seconds left, truncated: 12.7 s remaining shows as "Update in 12s". At or
                // after expiry the label is empty.
                return ExpirationDateTime <= DateTime.Now
                    ? string.Empty
                    : $"Update in {(int)(ExpirationDateTime - DateTime.Now).TotalSeconds}s";
            }
        }

        public TimeSpan LoadingDelay => TimeSpan.FromSeconds(1);
        public MvxAsyncCommand CreateTransferCard { get; }
        public MvvmCross.Commands.MvxAsyncCommand ShowHelp { get; }
        public MvvmCross.Commands.MvxAsyncCommand ShowHowItWorks { get; }
        public MvvmCross.Commands.MvxAsyncCommand ShowFaqs { get; }
        public bool IsOnline
        {
            get => _isOnline;
            set => SetProperty(ref _isOnline, value);
        }

        public bool IsBarcodeTextVisible
        {
            get => _isBarcodeTextVisible;
            set => SetProperty(ref _isBarcodeTextVisible, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public bool ShouldCreateCard
        {
            get => _shouldCreateCard;
            set => SetProperty(ref _shouldCreateCard, value);
        }

        /// <summary>
        /// Static, so it outlives this instance; RegenerateBarcodeIfRequired reuses it while
        /// ExpirationDateTime is still in the future.
        /// </summary>
        private static object _barcode;
        public object Barcode
        {
            get => _barcode;
            private set => SetProperty(ref _barcode, value);
        }

        public string BarcodeText
        {
            get => _barcodeText;
            set => SetProperty(ref _barcodeText, value);
        }

        public string InfoText
        {
            get => _infoText;
            set => SetProperty(ref _infoText, value);
        }

        private static DateTime _expirationDateTime;
        public DateTime ExpirationDateTime
        {
            get => _expirationDateTime;
            private set
            {
                SetProperty(ref _expirationDateTime, value);
                // UpdateLabel depends on the expiry, so it is raised here as well as on each
                // update tick.
                RaisePropertyChanged(() => UpdateLabel);
            }
        }

        #endregion

        public BarcodeViewModel()
        {
            CreateTransferCard = new MvxAsyncCommand(async () =>
            {
                // Passes true for transferOrCreate, whereas automatic regeneration passes false.
                await GetVirtualCard(true);
            });
            ShowHelp = new MvvmCross.Commands.MvxAsyncCommand(OnShowHelp);
            ShowHowItWorks = new MvvmCross.Commands.MvxAsyncCommand(async () =>
            {
                await ShowViewModel<HowTicketWorksViewModel>();
            });
            ShowFaqs = new MvvmCross.Commands.MvxAsyncCommand(OnShowFareFaqs);
            _timerService.Tick += OnTimerTick;
            _updateTimerService = Mvx.IoCProvider.Resolve<ITimerService>();
            _updateTimerService.Tick += OnUpdateTimerTick;
            _updateTimerService.Timeout = TimeSpan.FromSeconds(1);
            _updateTimerService.Start();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // The screen lock stays off while the barcode is visible and is turned back on in
            // ViewDisappeared.
            _platformService.SetScreenLockIsEnabled(false);
            // Reset on each appearance, so the display event is logged at most once per visit.
            _hasLoggedBarcodeDisplay = false;

            InvokeOnMainThreadAsync(async () =>
            {
                await RegenerateBarcodeIfRequired();
            });
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();

            // Stopping the expiry timer prevents regeneration while the screen is hidden; the
            // countdown timer keeps running.
            _timerService.Stop();

            _platformService.SetScreenLockIsEnabled(true);
        }

        private async Task OnShowHelp()
        {
            await ShowViewModel<InitWebViewModel>(new InitBaseViewModel.Parameter
            {
                WithInitAuthentication = true,
                RequestsCameraPermission = true,
                Url = Common.Constants.Init.FeedbackUrl,
                Title = AppStrings.AccountViewGetHelp,
            });
        }

        private async Task OnShowFareFaqs()
        {
            var targetUrl = "https://transitagency-redirect.example/?id=27";
            targetUrl = CultureManager.AppendLanguageParameterToUrl(targetUrl);
            await _webService.Navigate(targetUrl, null);
        }

        private async Task GetVirtualCard(bool transferOrCreate)
        {
            try
            {
                IsLoading = true;
                InfoText = AppStrings.BarcodeViewInfo;
                ShouldCreateCard = false;

                // A non-null result carries the barcode object in Item1 and its lifetime in Item2.
                var barcode = await _barcodeService.GetVirtualCard(transferOrCreate);
                if (barcode != null)
                {
                    SetBarcode(barcode.Item1, barcode.Item2);
                    TrackBarcodeDisplayed();
                }
                else
                {
                    SetError();
                }
            }
            finally
            {
                // Runs even if the service throws, so the loading state is always cleared; the
                // exception itself still propagates.
                IsLoading = false;
            }
        }

        private void SetBarcode(object barcode, TimeSpan expirationTimeSpan)
        {
            Barcode = barcode;

            // Example: a 60 s lifetime becomes 57 s, while a lifetime of 3 s or less is used
            // unchanged.
            if (expirationTimeSpan > _overlapInterval)
            {
                expirationTimeSpan -= _overlapInterval;
            }

            ExpirationDateTime = DateTime.Now.Add(expirationTimeSpan);
            IsOnline = true;
            IsBarcodeTextVisible = false;

            // The expiry timer is armed with the same shortened span, so its tick lines up with
            // ExpirationDateTime.
            _timerService.Timeout = expirationTimeSpan;
            _timerService.Start();
        }

        private void TrackBarcodeDisplayed()
        {
            // Analytics failures are logged and swallowed, so they cannot interrupt the barcode
            // display.
            try
            {
                if (_hasLoggedBarcodeDisplay)
                {
                    return;
                }

                _hasLoggedBarcodeDisplay = true;
                FirebaseService.LogEvent("fare_qr_displayed");
            }
            catch (System.Exception ex)
            {
                Logger.LogAuthentication($"Failed to track barcode display: {ex.Message}", nameof(TrackBarcodeDisplayed));
            }
        }

        private void SetError()
        {
            IsOnline = _connectivityService.IsOnline;
            BarcodeText = AppStrings.BarcodeViewError;
            // The error text is shown only when the device reports being online.
            IsBarcodeTextVisible = IsOnline;
            // Clears the barcode and schedules a retry ten seconds out; ExpirationDateTime moves
            // to the same point, so the countdown label counts down to the retry.
            Barcode = null;
            ExpirationDateTime = DateTime.Now.Add(_updateInterval);
            _timerService.Timeout = _updateInterval;
            _timerService.Start();
        }

        private async Task RegenerateBarcode()
        {
            try
            {
                // The expiry timer is stopped first, so a pending tick cannot start a second
                // regeneration while this one is awaiting.
                _timerService.Stop();
                IsLoading = true;

                var refreshSuccessful = await  LoginService.RefreshTokensIfNeeded(false);
                
                // On a failed token refresh only a dialog is shown and the expiry timer stays
                // stopped, so nothing regenerates until the view appears again or
                // RegenerateBarcodeWithWarning is called.
                if (!Services.LoginService.IsRefreshSuccessful(refreshSuccessful))
                {
                    await DialogService.Show(AppStrings.BarcodeViewLoggedOutMessage, "Information", "OK");
                    return;
                }

                var hasVirtualCard = await _barcodeService.HasVirtualCard();

                // When no card exists, the screen switches to a create-card prompt and no timer is
                // restarted; CreateTransferCard then fetches the card.
                if (hasVirtualCard is false)
                {
                    BarcodeText = AppStrings.BarcodeViewNoCardTitle;
                    IsBarcodeTextVisible = true;
                    InfoText = AppStrings.BarcodeViewNoCardMessage;
                    ShouldCreateCard = true;
                }
                else
                {
                    await GetVirtualCard(transferOrCreate: false);
                }
            }
            finally
            {
                // GetVirtualCard clears IsLoading itself; this covers the paths that return or
                // branch before reaching it.
                IsLoading = false;
            }
        }

        private async Task RegenerateBarcodeIfRequired()
        {
            // A still-valid static barcode is kept and the timer is re-armed for the remaining
            // time; otherwise a full regeneration runs.
            if (Barcode != null && ExpirationDateTime > DateTime.Now)
            {
                _timerService.Timeout = ExpirationDateTime - DateTime.Now;
                _timerService.Start();
                TrackBarcodeDisplayed();
            }
            else
            {
                await RegenerateBarcode();
            }
        }

        public async Task RegenerateBarcodeWithWarning()
        {
            // The information dialog appears only after regeneration has finished.
            await RegenerateBarcode();
            await DialogService.Show(AppStrings.BarcodeViewRegenerateBarcode, "Information", "OK");
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Regeneration updates bound properties and can show dialogs, so it is moved onto the
            // main thread.
            InvokeOnMainThreadAsync(async () =>
            {
                await RegenerateBarcode();
            });
        }

        private void OnUpdateTimerTick(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => UpdateLabel);
        }
    }
}
