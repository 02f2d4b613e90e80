/*
 * Shows the About screen with a toolbar that has an up button and the view model's title. A double
 * tap on the version text runs the view model's copy-installation-info command. Touches on that
 * text are passed to a GestureDetector, whose listener accepts the initial down event so the
 * detector goes on receiving the rest of the gesture.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using SytaRio.Core.ViewModels;
using static Android.Views.GestureDetector;
using CheeseBind;
using Android.Widget;
using AndroidX.AppCompat.Widget;

namespace SytaRio.Droid.Views
{
    public class AboutView : BaseActivity<AboutViewModel>
    {
        [BindView(Resource.Id.txtVersion)]
        TextView _txtVersion;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AboutView);

            // Binding has to follow SetContentView, because it looks up txtVersion in the inflated
            // layout.
            Cheeseknife.Bind(this);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            SupportActionBar.Title = ViewModel.Title;

            var gestureDetector = new GestureDetector(this, new GestureListener());

            gestureDetector.DoubleTap += (sender, e) =>
            {
                ViewModel.CopyInstallationInfo.Execute();
            };

            // Raw touch events from the version text are forwarded to the detector, which
            // recognises the double tap.
            _txtVersion.Touch += (sender, e) =>
            {
                gestureDetector.OnTouchEvent(e.Event);
            };
        }

        class GestureListener : GestureDetector.SimpleOnGestureListener
        {
            public override bool OnDown(MotionEvent e)
            {
                // Must return true to receive whole events.
                // This meant you have to return true in OnDown 
                // method if you want to implement an any type of motion event.
                return true;
            }

            public override bool OnDoubleTap(MotionEvent e)
            {
                return true;
            }
        }
    }
}
