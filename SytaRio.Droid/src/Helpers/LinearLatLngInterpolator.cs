/*
 * Interpolates linearly between two coordinates, taking the shorter way around the 180° meridian
 * for longitude.
 */
using Android.Gms.Maps.Model;
using Java.Lang;

namespace SytaRio.Droid.Helpers;

public class LinearLatLngInterpolator : ILatLngInterpolator
{
    public LatLng Interpolate(float fraction, LatLng a, LatLng b)
    {
        var lat = (b.Latitude - a.Latitude) * fraction + a.Latitude;
        var lngDelta = b.Longitude - a.Longitude;

        if (Math.Abs(lngDelta) > 180)
        {
            // For example, from 170 to -170 the delta of -340 becomes 20, so the point moves east
            // across 180 instead of west around the globe.
            lngDelta -= Math.Signum(lngDelta) * 360;
        }

        var lng = lngDelta * fraction + a.Longitude;
        return new LatLng(lat, lng);
    }
}
