using System;
using System.Threading.Tasks;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.View;
using Android.Graphics;
using Android.Graphics.Drawables;
using CheeseBind;
using Bumptech.Glide;
using Android.Nfc;
using Android.OS;
using Android.Views;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using SytaRio.Core.ViewModels;
using SytaRio.Droid.Services;
using AndroidX.Fragment.App;
using Microsoft.Extensions.Logging;
using AndroidX.Activity;

namespace SytaRio.Droid.Views
{
    /// <summary>
    /// Screen that shows the rider's barcode. While resumed it holds NFC reader mode, sets
    /// FLAG_SECURE and maximizes window brightness; OnPause undoes all three, so each pair of calls
    /// must stay together.
    /// </summary>
    public class BarcodeView : BottomSheetBaseFragment<BarcodeViewModel>, NfcAdapter.IReaderCallback, IMenuProvider
    {
        /// <summary>
        /// Static, so the last barcode bitmap is shared by every instance of this screen and
        /// outlives the view.
        /// </summary>
        private static Bitmap _barcode;
        private NfcAdapter _nfcAdapter;
        private float _previousBrightness;
        /// <summary>
        /// Guards against overwriting the saved brightness with 1.0 if Apply runs twice before
        /// Restore.
        /// </summary>
        private bool _previousBrightnessCaptured;

        [BindView(Resource.Id.bottomSheet)]
        private View _bottomSheet;

        [BindView(Resource.Id.toolbar)]
        private Toolbar _toolbar;

        [BindView(Resource.Id.contentView)]
        private Android.Widget.FrameLayout _contentView;

        [BindView(Resource.Id.barcodeImage)]
        private Android.Widget.ImageView _barcodeImage;

        [BindView(Resource.Id.animatedIcon)]
        private Android.Widget.ImageView _animatedIcon;

        public OfflineView OfflineView { get; private set; }

        protected override bool HandleBackPressed => true;
        protected override bool HasLoadingIndicator => true;
        protected override bool LoadingIndicatorHasShadow => true;
        protected override int LayoutResourceId => Resource.Layout.BarcodeView;
        protected override View BottomSheetView => _bottomSheet;

        public object Barcode
        {
            get => ViewModel.Barcode;
            // Fire-and-forget: the setter returns before the image is shown, and overlapping sets
            // may finish in any order.
            set
            {
                // This may be called from BindingContext thread which may not be UI thread, so dispatch
                _ = Task.Run(async () =>
                {
                    await SetBarcodeImage(value);
                });
            }
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Barcodes are always square. Determine the size based on the device's dimensions
            SetupBarcodeImage();
            OfflineView = new OfflineView(Activity, _contentView);
            Glide.With(this).AsGif().Load(Resource.Drawable.vehicle_animated_48dp).Into(_animatedIcon);

            // Setup NFC reader mode to suppress Android's default NFC tag reader
            // This prevents the system from launching its built-in NFC scanner when the barcode view is open
            SetupNfcSuppression();

            var bindingSet = this.CreateBindingSet<BarcodeView, BarcodeViewModel>();
            bindingSet.Bind(_toolbar).For(v => v.Title).To(vm => vm.Title).OneTime();
            // OneWay into the Barcode setter, which performs the image update off the binding
            // thread.
            bindingSet.Bind(this).For(v => v.Barcode).To(vm => vm.Barcode).OneWay();
            bindingSet.Bind(OfflineView).For(v => v.IsOnline).To(vm => vm.IsOnline).OneWay();
            bindingSet.Bind(LoadingIndicator).For(v => v.Visibility).To(vm => vm.IsLoading).WithConversion("Visibility").OneWay();
            // Must run after the base class creates LoadingIndicator in OnCreateView; it is null
            // when HasLoadingIndicator is false.
            LoadingIndicator.ShowDelayMilliseconds = (int)ViewModel.LoadingDelay.TotalMilliseconds;
            bindingSet.Apply();
        }

        public override void OnResume()
        {
            base.OnResume();
            ((ComponentActivity)CurrentActivity).AddMenuProvider(this);
            EnableNfcSuppression();
            ApplyScreenBrightnessAndSecureFlag();
        }

        public override void OnPause()
        {
            base.OnPause();
            ((ComponentActivity)CurrentActivity).RemoveMenuProvider(this);
            // Reader mode is dropped on every pause so it never outlives the visible screen.
            DisableNfcSuppression();
            RestoreScreenBrightnessAndClearSecureFlag();
        }

        public override void OnCreateMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.fragment_barcode, menu);
        }

        public override bool OnMenuItemSelected(IMenuItem item)
        {
            // Base handles the shared barcode action first; only unclaimed items reach the help
            // check.
            if (base.OnMenuItemSelected(item))
                return true;

            if (item.ItemId == Resource.Id.help &&
                ViewModel.ShowHelp.CanExecute())
            {
                // Not awaited; the menu click is reported as handled before help finishes.
                ViewModel.ShowHelp.ExecuteAsync();
                return true;
            }

            return false;
        }

        // Barcodes are always square. Determine the size based on the device's dimensions
        private void SetupBarcodeImage()
        {
            var layoutParams = _barcodeImage.LayoutParameters;
            // Width and height get the same value, keeping the image square.
            var barcodeSize = BarcodeService.GetQRSize();
            layoutParams.Width = barcodeSize;
            layoutParams.Height = barcodeSize;
            _barcodeImage.LayoutParameters = layoutParams;
        }

        private async Task SetBarcodeImage(object barcode)
        {
            try
            {
                // A non-Bitmap value becomes null, and the drawable is then built from null.
                _barcode = barcode as Bitmap;

                // ImageView must be modified on the UI thread
                await MainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
                {
                    var drawable = new BitmapDrawable(Resources, _barcode);
                    // Anti-aliasing and filtering are off so scaled barcode modules keep hard
                    // edges for scanners.
                    drawable.SetAntiAlias(false);
                    drawable.SetFilterBitmap(false);
                    _barcodeImage.SetImageDrawable(drawable);
                });
            }
            catch (Exception ex)
            {
                Logger.LogWarning($"Failed to set Barcode image: {ex}");
            }
        }

        private void SetupNfcSuppression()
        {
            // Get the NFC adapter to enable/disable reader mode
            _nfcAdapter = NfcAdapter.GetDefaultAdapter(Activity);

            if (_nfcAdapter == null)
            {
                Logger.LogWarning($"{nameof(SetupNfcSuppression)}: NFC not available on this device");
            }
        }

        private void EnableNfcSuppression()
        {
            // Reader mode is skipped when NFC is switched off; Disable still runs later and its
            // failure is only logged.
            if (_nfcAdapter == null || !_nfcAdapter.IsEnabled)
                return;

            try
            {
                // All four tag technologies are listed so any tag type goes to this callback
                // instead of system dispatch; SkipNdefCheck avoids reading tag contents.
                var flags = NfcReaderFlags.NfcA | NfcReaderFlags.NfcB | NfcReaderFlags.NfcF | NfcReaderFlags.NfcV | NfcReaderFlags.SkipNdefCheck;
                var options = new Bundle();

                // Enable reader mode with no-op callback to suppress system NFC dispatch
                _nfcAdapter.EnableReaderMode(Activity, this, flags, options);
            }
            catch (Exception ex)
            {
                Logger.LogError($"{nameof(EnableNfcSuppression)}: Failed to enable NFC reader mode: {ex}");
            }
        }

        private void DisableNfcSuppression()
        {
            if (_nfcAdapter == null)
                return;

            try
            {
                _nfcAdapter.DisableReaderMode(Activity);
            }
            catch (Exception ex)
            {
                Logger.LogError($"{nameof(DisableNfcSuppression)}: Failed to disable NFC reader mode: {ex}");
            }
        }

        private void ApplyScreenBrightnessAndSecureFlag()
        {
            var window = Activity?.Window;
            if (window == null)
                return;

            // FLAG_SECURE blocks screenshots and screen recording of the barcode.
            window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);

            var layoutParams = window.Attributes;
            if (!_previousBrightnessCaptured)
            {
                // Usually -1, meaning "follow system setting", which is what gets restored later.
                _previousBrightness = layoutParams.ScreenBrightness;
                _previousBrightnessCaptured = true;
            }

            // Maximize brightness so the barcode can be scanned easily
            layoutParams.ScreenBrightness = 1.0f;
            // Window attributes must be reassigned for the change to take effect.
            window.Attributes = layoutParams;
        }

        private void RestoreScreenBrightnessAndClearSecureFlag()
        {
            var window = Activity?.Window;
            if (window == null)
                return;

            // Clear FLAG_SECURE so screenshots and recording work again after the barcode screen closes
            window.ClearFlags(WindowManagerFlags.Secure);

            // Restore the previous brightness so the system behaves normally after the barcode screen closes
            if (_previousBrightnessCaptured)
            {
                var layoutParams = window.Attributes;
                layoutParams.ScreenBrightness = _previousBrightness;
                window.Attributes = layoutParams;
                // Reset so the next resume captures the brightness again.
                _previousBrightnessCaptured = false;
            }
        }

        // NFC Tag discovered callback
        // This is a no-op callback to suppress Android's default NFC tag dispatch
        // We don't actually read NFC tags; we just need to prevent the system from launching its built-in reader
        public void OnTagDiscovered(Tag tag)
        {
            Logger.LogWarning($"{nameof(OnTagDiscovered)}: Tag has been discovered");
        }
    }
}
