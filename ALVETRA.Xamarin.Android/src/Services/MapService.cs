/*
 * Shows a location in Google Maps, or offers to install Maps when it is missing.
 * ActivateAtLocation checks for the Maps package first and then starts an intent aimed at the Maps
 * activity. Without the package it falls back to InstallMaps, which shows a confirmation dialog
 * and opens the Play Store listing.
 */
using Android.Content;
using Android.Net;
using MvvmCross;
using ALVETRA.Xamarin.Core.Entities;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using System.Globalization;
using System.Threading.Tasks;

namespace ALVETRA.Xamarin.Android.Services
{
    public class MapService : IMapService
    {
        public void ActivateAtLocation(LocationData location)
        {
            // With no current activity nothing happens, not even the install prompt.
            if (ActivityContext.Current == null)
                return;

            if (IsGoogleMapsInstalled())
            {
                // A fixed en-US culture keeps the decimal separator a dot, so 52.5 is not written
                // as 52,5, which would clash with the comma between latitude and longitude.
                var culture = new CultureInfo("en-US");
                var nmeaLocation = string.Format(culture, "geo:{0},{1}?q={2}", location.Lat, location.Lng, location.Address);
                var geoIntent = new Intent(Intent.ActionView, Uri.Parse(nmeaLocation));
                // The intent is pinned to the Maps activity, which is why the package is checked
                // for beforehand.
                geoIntent.SetClassName("com.google.android.apps.maps", "com.google.android.maps.MapsActivity");
                ActivityContext.Current.StartActivity(geoIntent);
            }
            else
            {
                // The prompt is not awaited, so this method returns before the user answers.
                InstallMaps();
            }
        }

        public static async Task InstallMaps()
        {
            var dialogService = Mvx.IoCProvider.Resolve<IDialogService>();
            var result = await dialogService.Confirm("Do you want to install Google Maps?", "Question", null, null);
            if (result)
            {
                var intent = new Intent(Intent.ActionView);
                intent.SetData(Uri.Parse("market://details?id=com.google.android.apps.maps"));
                ActivityContext.Current.StartActivity(intent);
            }
        }

        /// <summary>
        /// Checks whether the package exists by looking up its application info, which throws
        /// NameNotFoundException when it is absent.
        /// </summary>
        public static bool IsGoogleMapsInstalled()
        {
            try
            {
                ActivityContext.Current.PackageManager
                    .GetApplicationInfo("com.google.android.apps.maps", 0);
                return true;
            }
            catch (global::Android.Content.PM.PackageManager.NameNotFoundException)
            {
                return false;
            }
        }
    }
}
