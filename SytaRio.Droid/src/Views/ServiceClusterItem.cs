/*
 * Wraps a ServiceItem as a clustering item for Google Maps, placed at the item's latitude and
 * longitude.
 */
using System;
using Android.Gms.Maps.Model;
using Com.Google.Maps.Android.Clustering;
using Java.Lang;
using SytaRio.Core.Entities;

namespace SytaRio.Droid.Views
{
    public class ServiceClusterItem : Java.Lang.Object, IClusterItem
    {
        public ServiceItem ServiceItem;

        public ServiceClusterItem(ServiceItem serviceItem)
        {
            ServiceItem = serviceItem;
            Position = new LatLng(serviceItem.Lat, serviceItem.Lon);
        }

        /// <summary>
        /// Used by the Java bridge for an existing Java object; ServiceItem and Position stay unset
        /// here.
        /// </summary>
        public ServiceClusterItem(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public LatLng Position { get; set; }
    }
}
