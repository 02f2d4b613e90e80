/*
 * Declares how a position between two map coordinates is computed, for example to animate a
 * marker.
 */
using Android.Gms.Maps.Model;

namespace SytaRio.Droid.Helpers
{
    public interface ILatLngInterpolator
    {
        LatLng Interpolate(float fraction, LatLng a, LatLng b);
    }
}
