/*
 * Measures the status bar and navigation bar heights of an activity in pixels. On Android 11 (API
 * 30) and later it uses window metrics. Before that it uses system dimension resources, with a
 * fixed dp fallback.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
namespace SytaRio.Droid;
public static class WindowInsetsHelper
{
    // Method using WindowInsets
    public static int GetStatusBarHeight(Activity activity)
    {
        if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.R)
        {
            var metrics = (WindowMetrics)activity.WindowManager.CurrentWindowMetrics;
            // Insets ignoring visibility give the bar's size even while the bar is hidden.
            return metrics.WindowInsets.GetInsetsIgnoringVisibility(WindowInsets.Type.StatusBars()).Top;
        }
        else
        {
            // To retrieve from resources
            int result = activity.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            // GetIdentifier returns 0 when the resource is absent, so only a positive id is looked
            // up.
            if (result > 0)
            {
                return activity.Resources.GetDimensionPixelSize(result);
            }
            // Obtain value in DPs
            const int defaultValue = 24; // dp
            // Converts dp to pixels by density and truncates: 24 dp at density 2.75 gives 66 px.
            return (int)(defaultValue * activity.Resources.DisplayMetrics.Density);
        }
    }
    // Method using WindowInsets
    public static int GetNavigationBarHeight(Activity activity)
    {
        if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.R)
        {
            var metrics = (WindowMetrics)activity.WindowManager.CurrentWindowMetrics;
            return metrics.WindowInsets.GetInsetsIgnoringVisibility(WindowInsets.Type.NavigationBars()).Bottom;
        }
        else
        {
            // To retrieve from resources
            int result = activity.Resources.GetIdentifier("navigation_bar_height", "dimen", "android");
            if (result > 0)
            {
                return activity.Resources.GetDimensionPixelSize(result);
            }
            // Obtain value in DPs
            const int defaultValue = 48; // dp
            // At density 2.0 the 48 dp fallback becomes 96 px.
            return (int)(defaultValue * activity.Resources.DisplayMetrics.Density);
        }
    }
}
