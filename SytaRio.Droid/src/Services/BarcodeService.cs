/*
 * Fetches a member's virtual card from the MobileVario SDK and reports whether one exists, sizing
 * the QR code to the screen. Each call builds a fresh MobileVarioSdk from the app context, the
 * Init client id and URL, the device id and the package name, and passes it the login service's
 * access token. Failures are logged as warnings and yield null. In QA environments the error text
 * is also shown in a dialog and copied to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Microsoft.Extensions.Logging;
using MobileVario.Android;
using MvvmCross;
using static SytaRio.Core.Common.Constants;
using SytaRio.Core.Services;
using Environment = Android.OS.Environment;

namespace SytaRio.Droid.Services
{
    public class BarcodeService : BaseBarcodeService
    {
        /// <summary>
        /// The margin is subtracted only when the display, not the default QR size in dp, limits
        /// the QR edge.
        /// </summary>
        private const int _qrMarginsDp = 32;
        private const int _qrDefaultSizeDp = 126;

        private MobileVarioSdk GetMobileVarioSdk()
        {
            var deviceId = GetDeviceId();
            var appBundleName = Android.App.Application.Context.PackageName;
            var mobileVariosSdk = new MobileVarioSdk(
                Android.App.Application.Context,
                Init.ApiClientId,
                Init.ApiUrl,
                deviceId,
                appBundleName);             

            return mobileVariosSdk;
        }

        /// <summary>
        /// Returns the QR edge in pixels. totalMarginsPixels first holds the default size converted
        /// from dp, and the smallest of that, the display width and the display height is taken.
        /// For example, at density 2.0 the default is 252 px; on a display 200 px wide the minimum
        /// is 200, the margin is 64 px, and the result is 136 px.
        /// </summary>
        public static int GetQRSize()
        {
            var displayMetrics = Android.App.Application.Context.Resources.DisplayMetrics;
            var totalMarginsPixels = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, _qrDefaultSizeDp, displayMetrics);

            var size = new List<int>
            {
                totalMarginsPixels,
                (int) Microsoft.Maui.Devices.DeviceDisplay.Current.MainDisplayInfo.Width,
                (int) Microsoft.Maui.Devices.DeviceDisplay.Current.MainDisplayInfo.Height
            }.Min();

            // If a display dimension equals the default size exactly, no margin is subtracted.
            if (size != totalMarginsPixels)
            {
                totalMarginsPixels = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, _qrMarginsDp, displayMetrics);
                size -= totalMarginsPixels;
            }

            return size;
        }

        /// <summary>
        /// Returns null rather than false on any exception, which keeps a failed check distinct
        /// from the SDK's own false.
        /// </summary>
        public override async Task<bool?> HasVirtualCard()
        {
            try
            {
                return await GetMobileVarioSdk().HasVirtualCard(_loginService.AccessToken);
            }
            catch (Exception e)
            {
                var errorMessage = $"Error checking for virtual card: {e}";
                _logger.LogWarning(e, errorMessage);
                // The dialog is awaited before the same text is copied to the clipboard.
                if (Environments.IsQA)
                {
                    await Mvx.IoCProvider.Resolve<ALVETRA.Xamarin.Core.Services.Interfaces.IDialogService>().Show(errorMessage, "Non-Production Alert", "Copy");
                    await Mvx.IoCProvider.Resolve<ALVETRA.Xamarin.Core.Services.Interfaces.IClipboardService>().CopyText(errorMessage);
                }
            }
            return null;
        }

        public override async Task<Tuple<object, TimeSpan>> GetVirtualCard(bool transferOrCreate)
        {
            try
            {
                var mobileVariosSdk = GetMobileVarioSdk();
                var qrSize = GetQRSize();
                var virtualCard = await mobileVariosSdk.GetVirtualCard(_loginService.AccessToken, transferOrCreate, qrSize);
                // The bitmap is returned as a plain object, and the SDK's TimeToLive is read as
                // seconds to give the card's lifetime.
                return new Tuple<object, TimeSpan>(virtualCard.CodeBitmap, TimeSpan.FromSeconds(virtualCard.TimeToLive));
            }
            catch (Exception e)
            {
                var errorMessage = $"Error getting virtual card: {e}";
                _logger.LogWarning(e, errorMessage);
                if (Environments.IsQA)
                {
                    await Mvx.IoCProvider.Resolve<ALVETRA.Xamarin.Core.Services.Interfaces.IDialogService>().Show(errorMessage, "Non-Production Alert", "Copy");
                    await Mvx.IoCProvider.Resolve<ALVETRA.Xamarin.Core.Services.Interfaces.IClipboardService>().CopyText(errorMessage);
                }
            }
            return null;
        }
    }
}
