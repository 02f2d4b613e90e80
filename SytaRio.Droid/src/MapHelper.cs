/*
 * Extension helpers around Google Maps and Android location types: marker and polyline calls that
 * log and swallow exceptions, conversions to the Core Coordinates type, and distance math over
 * LatLng paths. Every distance helper builds on the flat-map DistanceTo(LatLng, LatLng).
 * PathDistance sums it along consecutive points, while GetNearestPointIdx and the path overload
 * take minima of it.
 */
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Microsoft.Extensions.Logging;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using SytaRio.Core;

namespace SytaRio.Droid
{
    public static class MapHelper
    {
        /// <summary>
        /// Any exception from the map call is logged at trace level and not rethrown; both
        /// RemoveSafe overloads follow the same pattern.
        /// </summary>
        public static void SetIconSafe(this Marker marker, BitmapDescriptor icon)
        {
            try
            {
                marker.SetIcon(icon);
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(typeof(MapHelper)).LogTrace($"[GoogleMap] SetIcon failed: {ex}");
            }
        }

        public static void RemoveSafe(this Marker marker)
        {
            try
            {
                marker.Remove();
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(typeof(MapHelper)).LogTrace($"[GoogleMap] marker.Remove failed: {ex}");
            }
        }

        public static void RemoveSafe(this Polyline polyline)
        {
            try
            {
                polyline.Remove();
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(typeof(MapHelper)).LogTrace($"[GoogleMap] polyline.Remove failed: {ex}");
            }
        }

        /// <summary>
        /// Null input gives null. Accuracy and altitude are copied only when the Location reports
        /// having them, so otherwise they keep their Coordinates defaults.
        /// </summary>
        public static Coordinates ToCoordinates(this Location location)
        {
            Coordinates coordinates = null;

            if (location != null)
            {
                coordinates = new Coordinates();
                coordinates.Latitude = location.Latitude;
                coordinates.Longitude = location.Longitude;
                if (location.HasAccuracy)
                    coordinates.Accuracy = location.Accuracy;
                if (location.HasAltitude)
                    coordinates.Altitude = location.Altitude;
            }

            return coordinates;
        }

        public static Coordinates ToCoordinates(this LatLng location)
        {
            Coordinates coordinates = null;

            if (location != null)
            {
                coordinates = new Coordinates();
                coordinates.Latitude = location.Latitude;
                coordinates.Longitude = location.Longitude;
            }

            return coordinates;
        }

        public static double PathDistance(IList<LatLng> path, int idxFrom, int idxTo)
        {
            double distance = 0;
            // Returns 0 when either index is past the end or idxFrom is not below idxTo. For
            // example, indices 0 and 2 add the legs from point 0 to 1 and from 1 to 2.
            if (path.Count > idxFrom && path.Count > idxTo && idxFrom < idxTo)
            {
                for (int i = idxFrom; i < idxTo; i++)
                {
                    distance += path[i].DistanceTo(path[i + 1]);
                }
            }

            return distance;
        }

        public static int GetNearestPointIdx(IList<LatLng> path, LatLng point)
        {
            if (path.Count <= 0)
            {
                return -1;
            }

            // Because of the strict comparison, Aggregate keeps the earlier point on a tie, and
            // IndexOf returns the first position equal to the chosen point.
            return path.IndexOf(path.Aggregate((curMin, x) => x.DistanceTo(point) < curMin.DistanceTo(point) ? x : curMin));
        }

        public static double DistanceTo(this LatLng point, IList<LatLng> path)
        {
            // Gives the smallest distance from the point to any vertex of the path, not to its
            // segments; Enumerable.Min throws on an empty path.
            return path.Min(x => DistanceTo(x, point));
        }

        /// <summary>
        /// Function to calculate distance between two points - as if they were on a flat map
        /// </summary>
        /// <param name="from">A point, where to start calculation</param>
        /// <param name="to">A point, where to stop calculation</param> 
        /// <returns>Calculated distance (in meters)</returns>
        public static double DistanceTo(this LatLng from, LatLng to)
        {
            // The longitude difference is scaled by a corrector that shrinks as the product of the
            // two latitudes grows. With both points at latitude 45 it is 1 - 2025/6565.6127, about
            // 0.6916.
            double latitudeCorrector = 1 - (from.Latitude * to.Latitude / 6565.6127);

            double latitudeDistance = 69.0965993217 * (to.Latitude - from.Latitude);
            double longitudeDistance = 69.0965993217 * (to.Longitude - from.Longitude) * latitudeCorrector;

            // Both scaled differences are combined as a straight-line length and multiplied by the
            // final factor. From (0,0) to (0,1) this gives 69.0965993217 × 1609.340, about 111200.
            return Math.Sqrt((latitudeDistance * latitudeDistance) + (longitudeDistance * longitudeDistance)) * 1609.340;
        }
    }
}
