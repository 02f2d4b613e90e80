/*
 * Base activity for screens bound to a BaseViewModel, adding shared window setup, home-button back
 * navigation and view-model lifecycle calls. OnCreate requests window features before
 * base.OnCreate and colors the status bar on API 21 and above. OnResume and OnPause register or
 * clear this activity in ActivityContext and activate or deactivate the view model, and every menu
 * selection first hides the soft keyboard.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Platforms.Android.Views;
using ALVETRA.Xamarin.Android.Services;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    public class BaseActionBarView<TViewModel> : MvxActivity<TViewModel> where TViewModel : BaseViewModel
    {
        private IMvxMessenger _messengerService;

        /// <summary>
        /// Hides the base ViewModel with a typed one so subclasses get TViewModel without casting.
        /// </summary>
        protected new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        protected virtual bool IsFullScreen { get { return false; } }
        
        /// <summary>
        /// Resolved on first use and then cached in the field.
        /// </summary>
        protected IMvxMessenger MessengerService => _messengerService ?? (_messengerService = Mvx.IoCProvider.Resolve<IMvxMessenger>());

        protected override void OnCreate(Bundle bundle)
        {
            // Window features have to be requested before any content view is added, so these
            // calls come ahead of base.OnCreate.
            this.RequestWindowFeature(WindowFeatures.IndeterminateProgress);

            if (IsFullScreen)
            {
                this.RequestWindowFeature(WindowFeatures.NoTitle);
            }

            // Status bar coloring needs API 21; the translucent flag is cleared and system bar
            // drawing is turned on so the color can show.
            if ((int) Build.VERSION.SdkInt >= 21)
            {
                var window = Window;
                window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                window.SetStatusBarColor(Resources.GetColor(Resource.Color.tealDark));
            }

            base.OnCreate(bundle);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            HideSoftKeyboard(this);
            // The action-bar home button goes back through the view model's command when it can
            // execute; otherwise the base handling runs.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                if (ViewModel.NavigateBack.CanExecute(this))
                {
                    ViewModel.NavigateBack.Execute(this);
                    return true;
                }
            }

            return base.OnOptionsItemSelected(item);
        }
        
        protected override void OnResume()
        {
            ActivityContext.ResetContext(this);
            base.OnResume();
            ViewModel.Activate();
        }    
        
        protected override void OnPause()
        {
            // Cleared on pause so that ActivityContext does not keep an activity that has left the
            // foreground.
            ActivityContext.ResetContext(null);
            base.OnPause();
            ViewModel.Deactivate();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Does nothing when no view has focus; a focused EditText also loses focus after the
        /// keyboard is hidden.
        /// </summary>
        public static void HideSoftKeyboard(Activity context)
        {
            var activeView = context.CurrentFocus;
            if (activeView != null)
            {
                var inputMethodManager = (InputMethodManager)activeView.Context.GetSystemService(Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(activeView.WindowToken, HideSoftInputFlags.None);
                if (activeView is EditText)
                {
                    ((EditText)activeView).ClearFocus();
                }
            }
        }
    }
}
