using Android.OS;
using Android.Views;
using AndroidX.Activity;
using Microsoft.Extensions.Logging;
using MvvmCross.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    /// <summary>
    /// Shared base of the activity screens, on the action bar view (the current activity of the
    /// platform services while resumed, the view model activated with it, up navigation and the
    /// soft keyboard): inflates and binds the layout, adds the loading overlay over it and hands
    /// system back to the view model when the screen asks for it.
    /// </summary>
    public abstract class BaseActivity<T> : BaseActionBarView<T> where T : BaseViewModel
    {
        protected virtual bool HandleBackPressed => false;
        protected virtual bool HasLoadingIndicator => false;
        protected virtual bool LoadingIndicatorHasShadow => false;

        protected ILogger Logger { get; }
        protected IMvxMainThreadAsyncDispatcher MainThreadDispatcher { get; } = MvvmCross.Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
        protected LoadingIndicator LoadingIndicator { get; private set; }

        protected BaseActivity()
        {
            Logger = MvvmCross.Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType());
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (HandleBackPressed)
                OnBackPressedDispatcher.AddCallback(this, new BaseActivityBackPressedCallback(this));
        }

        /// <summary>
        /// The layout is inflated with binding support; the loading indicator is added last to its
        /// root, so it draws above the other children.
        /// </summary>
        public override void SetContentView(int layoutResId)
        {
            var view = this.BindingInflate(layoutResId, null);

            if (HasLoadingIndicator && view is ViewGroup rootView)
            {
                LoadingIndicator = new LoadingIndicator(this, LoadingIndicatorHasShadow);
                rootView.AddView(LoadingIndicator);
            }

            SetContentView(view);
        }

        protected virtual bool TryHandleBack()
        {
            if (ViewModel != null && ViewModel.NavigateBack.CanExecute())
            {
                ViewModel.NavigateBack.Execute();
                return true;
            }

            return false;
        }

        private class BaseActivityBackPressedCallback(BaseActivity<T> activity) : OnBackPressedCallback(true)
        {
            public override void HandleOnBackPressed()
            {
                if (activity.TryHandleBack())
                    return;

                // Disabled for the re-dispatch so this callback does not catch its own event.
                Enabled = false;
                activity.OnBackPressedDispatcher.OnBackPressed();
                Enabled = true;
            }
        }
    }
}
