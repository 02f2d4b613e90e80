/*
 * Adapts an ILatLngInterpolator to Android's ITypeEvaluator so that ObjectAnimator can animate
 * LatLng values. It casts the Java objects it receives and passes the animation fraction through
 * unchanged.
 */
using Android.Animation;
using Android.Gms.Maps.Model;
using Java.Lang;

namespace SytaRio.Droid.Helpers;

public class MarkerPositionEvaluator : Java.Lang.Object, ITypeEvaluator
{
    private readonly ILatLngInterpolator _latLngInterpolator;

    public MarkerPositionEvaluator(ILatLngInterpolator latLngInterpolator)
    {
        _latLngInterpolator = latLngInterpolator;
    }

    public Object Evaluate(float fraction, Object startValue, Object endValue)
    {
        return _latLngInterpolator.Interpolate(fraction, (LatLng) startValue, (LatLng) endValue);
    }
}
