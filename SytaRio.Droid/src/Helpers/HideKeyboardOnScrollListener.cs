/*
 * Hides the soft keyboard as soon as the user starts dragging a RecyclerView, using the window
 * token of the view given at construction.
 */
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;

namespace SytaRio.Droid.Helpers;

public class HideKeyboardOnScrollListener : RecyclerView.OnScrollListener
{
    private readonly View _focusView;

    public HideKeyboardOnScrollListener(View focusView)
    {
        _focusView = focusView;
    }

    public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
    {
        base.OnScrollStateChanged(recyclerView, newState);

        // Only the dragging state triggers this, not settling or idle. A missing view or a view
        // without a context is skipped.
        if (newState == RecyclerView.ScrollStateDragging && _focusView?.Context != null)
        {
            (_focusView.Context.GetSystemService(Context.InputMethodService) as InputMethodManager)?.HideSoftInputFromWindow(_focusView.WindowToken, HideSoftInputFlags.None);
        }
    }
}
