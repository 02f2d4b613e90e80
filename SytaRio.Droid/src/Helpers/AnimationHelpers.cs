/*
 * Slides panels in or out past their bottom or top edge, and moves a map marker along a route.
 * Each panel method acts only when the visibility would actually change. It starts a translate
 * animation by the view's own height and sets the new visibility at once rather than in an end
 * callback. The marker animation drives the marker's Java position property through
 * MarkerPositionEvaluator and PathLatLngInterpolator, so the marker follows the given path instead
 * of a straight line.
 */
using System.Collections.Generic;
using Android.Animation;
using Android.Gms.Maps.Model;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Java.Lang;

namespace SytaRio.Droid.Helpers;

public static class AnimationHelpers
{
    // Bottom Panel
    public static void HidePanelBottom(View view, long duration = 300)
    {
        if (view.Visibility == ViewStates.Visible)
        {
            // The slide runs from the view's current place down by its full height, using the
            // shared 300 ms default and an accelerate-decelerate curve.
            view.StartAnimation(new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, view.Height)
            {
                Duration = duration,
                Interpolator = new AccelerateDecelerateInterpolator()
            });
            view.Visibility = ViewStates.Invisible;
        }
    }
    
    public static void ShowPanelBottom(View view, long duration = 300)
    {
        if (view.Visibility != ViewStates.Visible)
        {
            // This is the reverse of HidePanelBottom: the view starts one height below and ends at
            // its laid-out place.
            view.StartAnimation(new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, view.Height, Dimension.Absolute, 0)
            {
                Duration = duration,
                Interpolator = new AccelerateDecelerateInterpolator()
            });
            view.Visibility = ViewStates.Visible;
        }
    }    
    
    // Top Panel
    public static void HidePanelTop(View view, long duration = 300)
    {
        if (view.Visibility == ViewStates.Visible)
        {
            // A negative height moves the panel upward, off its top edge.
            view.StartAnimation(new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, -view.Height)
            {
                Duration = duration,
                Interpolator = new AccelerateDecelerateInterpolator()
            });
            view.Visibility = ViewStates.Invisible;
        }
    }    
    public static void ShowPanelTop(View view, long duration = 300)
    {
        if (view.Visibility != ViewStates.Visible)
        {
            // The view starts one height above its place and slides down to it.
            view.StartAnimation(new TranslateAnimation(Dimension.Absolute, 0, Dimension.Absolute, 0, Dimension.Absolute, -view.Height, Dimension.Absolute, 0)
            {
                Duration = duration,
                Interpolator = new AccelerateDecelerateInterpolator()
            });
            view.Visibility = ViewStates.Visible;
        }
    } 

    public static void AnimateMarker(Marker marker, LatLng finalPosition, IList<LatLng> path, long duration = 5000)
    {
        // Fix issue of too much rotating of vehicle when current vehicle position is only some pixels away from final position
        // or the vehicle is far off the schedule
        if (MapHelper.DistanceTo(marker.Position, finalPosition) < 10 || (MapHelper.DistanceTo(finalPosition, path) > 20))
        {
            // The animation is skipped and the marker jumps when it is already within 10 of the
            // target, or when the target lies more than 20 from the path. Both distances are
            // measured by MapHelper.DistanceTo.
            marker.Position = finalPosition;
            return;                        
        }
        
        // A new PathLatLngInterpolator is made for each call, because it caches its path indices
        // from the first frame. A reused instance would keep the previous segment.
        var positionEvaluator = new MarkerPositionEvaluator(new PathLatLngInterpolator(path));
        // Binding Marker's Java "position" property lets ObjectAnimator set a LatLng each frame.
        // Only the end value is passed, so the start value is read from the marker itself.
        var prop = Property.Of(Class.FromType(typeof(Marker)), Class.FromType(typeof(LatLng)), "position");
        var animator = ObjectAnimator.OfObject(marker, prop, positionEvaluator, finalPosition);
        animator.SetDuration(duration);
        animator.Start();
    }
}
