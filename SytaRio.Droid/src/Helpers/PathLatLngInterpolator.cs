/*
 * Moves a marker along a polyline in three legs. It goes straight from the start to the nearest
 * path vertex, steps vertex by vertex along the path, then goes straight from the path to the end
 * point. The split points are computed once, from the first start and end it is given, and then
 * cached, so one instance serves a single animation.
 */
using System.Collections.Generic;
using Android.Gms.Maps.Model;
using Java.Lang;

namespace SytaRio.Droid.Helpers;

public class PathLatLngInterpolator : ILatLngInterpolator
{
    private readonly IList<LatLng> _path;
    private int _fromIdx;
    private int _toIdx;
    private float _fromFraction;
    private float _toFraction;
    private readonly ILatLngInterpolator _offPathInterpolator;
    private bool _computed;

    public PathLatLngInterpolator(IList<LatLng> path, ILatLngInterpolator offPathInterpolator = null)
    {
        _path = path;
        _computed = false;
        _offPathInterpolator = offPathInterpolator ?? new LinearLatLngInterpolator();
    }

    public LatLng Interpolate(float fraction, LatLng a, LatLng b)
    {
        if (!_computed)
        {
            Compute(a, b);
            _computed = true;
        }
        if (fraction < _fromFraction)
        {
            return _offPathInterpolator.Interpolate(fraction / _fromFraction, a, _path[_fromIdx]);
        }

        if (fraction > _toFraction)
        {
            return _offPathInterpolator.Interpolate((fraction - _toFraction) / (1 - _toFraction), _path[_toIdx], b);
        }

        // Between the split fractions the result snaps to a vertex instead of blending. For
        // example, with vertices 3 to 7 and a relative fraction of 0.6, Round(0.6×4) = 2 selects
        // vertex 5.
        var pathFraction = Math.Round((fraction - _fromFraction) / (_toFraction - _fromFraction) * (_toIdx - _fromIdx));
        return _path[_fromIdx + (int)pathFraction];
    }

    private void Compute(LatLng a, LatLng b)
    {
        _fromIdx = MapHelper.GetNearestPointIdx(_path, a);
        _toIdx = MapHelper.GetNearestPointIdx(_path, b);
        // Each distance is truncated to an int before the fractions are taken.
        var pathDistance = (int)MapHelper.PathDistance(_path, _fromIdx, _toIdx);
        var fromDistance = (int)MapHelper.DistanceTo(a, _path[_fromIdx]);
        var toDistance = (int)MapHelper.DistanceTo(b, _path[_toIdx]);
        var totalDistance = fromDistance + pathDistance + toDistance;
        // The fractions are shares of the total distance. With 10 from the start to the path, 80
        // along the path and 10 from the path to the end, _fromFraction is 0.1 and _toFraction is
        // 0.9.
        _fromFraction = (float)(fromDistance / (double)totalDistance);
        _toFraction = (float) (1 - toDistance / (double)totalDistance);
    }
}
