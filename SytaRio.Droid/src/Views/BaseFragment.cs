/*
 * Gives MvvmCross fragments a shared setup: the layout is inflated with bindings, its views are
 * bound, the toolbar becomes the activity's action bar, and an optional loading overlay,
 * back-press callback and one-time status bar inset are attached. OnResume and OnPause form a pair
 * that hooks and unhooks the toolbar's navigation click and the menu provider, and activates and
 * deactivates the view model. Toolbar navigation and hardware back both go through the activity's
 * back dispatcher to the registered callback, which asks TryHandleBack first. The menu can hold a
 * QR action whose visibility follows the login state.
 */
using System;
using System.Threading.Tasks;

using Android.Content;
using Android.Graphics;
using GetRenreVan.TapTargetViewLib;
using AndroidX.Activity;
using AndroidX.AppCompat.Widget;
using CheeseBind;
using AndroidX.Core.View;
using Android.OS;
using Android.Views;
using Microsoft.Extensions.Logging;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using SytaRio.Core;
using SytaRio.Core.ViewModels;

using AndroidApp = Android.App;

namespace SytaRio.Droid.Views
{
    /// <summary>
    /// Subclasses supply LayoutResourceId and turn on optional behaviour by overriding the virtual
    /// flags below.
    /// </summary>
    public abstract class BaseFragment<T> : MvxFragment<T>, IMenuProvider where T : BaseViewModel
    {
        /// <summary>
        /// Holds the tip that is currently shown, so OnPause can dismiss it. ShowTip clears it once
        /// that tip is dismissed.
        /// </summary>
        private TapTargetView _currentTapTargetView;
        /// <summary>
        /// Stays null until OnCreateMenu inflates the menu with the QR item, which needs a fare
        /// view model and HasBarcodeButton.
        /// </summary>
        private IMenuItem _barcodeAction;

        protected abstract int LayoutResourceId { get; }
        protected virtual bool IsBackButtonVisible => false;
        protected virtual bool HandleBackPressed => false;
        protected virtual bool HasLoadingIndicator => false;
        protected virtual bool LoadingIndicatorHasShadow => false;
        protected virtual bool HasBarcodeButton => false;

        protected ILogger Logger { get; }
        protected Toolbar Toolbar { get; private set; }
        protected MvxActivity CurrentActivity { get; private set; }
        protected IMvxMessenger MessengerService { get; }= MvvmCross.Mvx.IoCProvider.Resolve<IMvxMessenger>();
        protected IMvxMainThreadAsyncDispatcher MainThreadDispatcher { get; } = MvvmCross.Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
        protected LoadingIndicator LoadingIndicator { get; set; }

        /// <summary>
        /// Bound one-way to LoginService.IsAuthenticated in OnCreateMenu. The setter does nothing
        /// while no QR item exists.
        /// </summary>
        public bool IsBarcodeButtonVisible
        {
            get => _barcodeAction.IsVisible;

            set
            {
                _barcodeAction?.SetVisible(value);
            }
        }

        /// <summary>
        /// Reads and writes the support action bar title. It reads null and ignores writes while
        /// there is no MvxActivity or action bar.
        /// </summary>
        public virtual string Title
        {
            get => CurrentActivity?.SupportActionBar?.Title;

            set
            {
                if (CurrentActivity?.SupportActionBar != null)
                    CurrentActivity.SupportActionBar.Title = value;
            }
        }

        public BaseFragment()
        {
            // The logger category is the runtime type, so entries carry the subclass name.
            Logger = MvvmCross.Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType());
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Bind-inflating comes first because Cheeseknife, SetToolbar and the listeners below
            // all work on this inflated view.
            var view = this.BindingInflate(LayoutResourceId, container, false);
            Cheeseknife.Bind(this, view);
            // Must be set before SetToolbar and the back callback, since both use CurrentActivity.
            CurrentActivity = Activity as MvxActivity;
            SetToolbar(view);

            if (HandleBackPressed)
            {
                ((ComponentActivity)CurrentActivity).OnBackPressedDispatcher.AddCallback(
                    ViewLifecycleOwner,
                    new BaseFragmentBackPressedCallback(this));
            }

            // The overlay is appended after the inflated content, so it comes last among the
            // root's children.
            AddLoadingIndicator(view);

            // Apply status bar inset to toolbar
            view.ViewTreeObserver.AddOnGlobalLayoutListener(
                new StatusBarInsetsLayoutListener(this)
            );

            // register to handle tip instructions
            ViewModel.TipService.TipHandlers[ViewModel.GetType()] = HandleTip;

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Each += here is undone by a -= in OnPause, so repeated resume/pause cycles never
            // stack handlers.
            if (Toolbar != null)
                Toolbar.NavigationClick += OnNavigationClick;

            ((ComponentActivity)CurrentActivity).AddMenuProvider(this);
            ViewModel.Activate();
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel.Deactivate();

            // A tip left open would otherwise outlive the paused screen.
            _currentTapTargetView?.Dismiss(false);

            if (Toolbar != null)
                Toolbar.NavigationClick -= OnNavigationClick;

            ((ComponentActivity)CurrentActivity).RemoveMenuProvider(this);
        }

        /// <summary>
        /// When no view with the toolbar id exists, the activity's action bar is left as it was.
        /// </summary>
        protected virtual void SetToolbar(View view)
        {
            Toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);

            if (CurrentActivity != null && Toolbar != null)
            {
                CurrentActivity.SetSupportActionBar(Toolbar);
                DisplayBackButton(IsBackButtonVisible);
            }
        }

        /// <summary>
        /// Receives the top status bar inset in pixels. For example, a 63 px inset becomes a 63 px
        /// top margin that pushes the toolbar below the status bar.
        /// </summary>
        protected virtual void ApplyStatusBarInset(int statusBarHeight)
        {
            // default implementation of applying status bar inset: apply top margin
            if (Toolbar?.LayoutParameters is ViewGroup.MarginLayoutParams layoutParams)
            {
                layoutParams.TopMargin = statusBarHeight;
                Toolbar.LayoutParameters = layoutParams;
            }
        }

        /// <summary>
        /// All three flags are set together so the up arrow is both shown and clickable.
        /// </summary>
        protected virtual void DisplayBackButton(bool show)
        {
            if (CurrentActivity != null)
            {
                CurrentActivity.SupportActionBar.SetHomeButtonEnabled(show);
                CurrentActivity.SupportActionBar.SetDisplayShowHomeEnabled(show);
                CurrentActivity.SupportActionBar.SetDisplayHomeAsUpEnabled(show);
            }
        }

        /// <summary>
        /// Returning false lets the back callback pass the press on to the activity.
        /// </summary>
        protected virtual bool TryHandleBack()
        {
            if (ViewModel != null && ViewModel.NavigateBack.CanExecute())
            {
                ViewModel.NavigateBack.Execute();
                return true;
            }

            return false;
        }

        protected virtual void OnNavigationClick(object sender, Toolbar.NavigationClickEventArgs e)
        {
            // Routing through the dispatcher gives toolbar navigation the same path as hardware
            // back, including this fragment's callback.
            CurrentActivity.OnBackPressedDispatcher.OnBackPressed();
        }

        protected virtual void AddLoadingIndicator(View view)
        {
            // When this is off, or the root is not a ViewGroup, LoadingIndicator stays null.
            // Subclasses that bind or configure it must turn HasLoadingIndicator on.
            if (HasLoadingIndicator)
            {
                if (view is ViewGroup rootView)
                {
                    LoadingIndicator = new LoadingIndicator(Context, LoadingIndicatorHasShadow);
                    rootView.AddView(LoadingIndicator);
                }
            }
        }

        public virtual void OnCreateMenu(IMenu menu, MenuInflater inflater)
        {
            // Clearing drops items already in the menu, so overrides that add their own items must
            // call this method first.
            menu.Clear();

            if (ViewModel.IsFare && HasBarcodeButton)
            {
                inflater.Inflate(Resource.Menu.fragment_base, menu);

                _barcodeAction = menu.FindItem(Resource.Id.myQr);

                // The binding targets BaseViewModel, so the same code serves every subclass view
                // model.
                var bindingSet = this.CreateBindingSet<BaseFragment<T>, BaseViewModel>();
                bindingSet.Bind(this).For(v => v.IsBarcodeButtonVisible)
                           .To(vm => vm.LoginService.IsAuthenticated)
                           .OneWay();
                bindingSet.Apply();
            }
        }

        public virtual void OnPrepareMenu(IMenu menu)
        {
        }

        public virtual void OnMenuClosed(IMenu menu)
        {
        }

        public virtual bool OnMenuItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.myQr &&
                ViewModel.ShowBarcode.CanExecute())
            {
                ViewModel.ShowBarcode.Execute();
                return true;
            }

            // Returns false for other items so overriding handlers can go on to check their own
            // items.
            return false;
        }

        protected async Task ShowTip(TapTarget tapTarget)
        {
            // The completion source turns the listener's dismissal event into an awaitable task.
            // TrySetResult tolerates the event firing more than once.
            var tcs = new TaskCompletionSource();
            var tapTargetListener = new TapTargetViewEventListener();
            // A tap on the outer circle dismisses the tip, which in turn completes the task.
            tapTargetListener.OuterCircleClick += targetView => targetView.Dismiss(true);
            tapTargetListener.TargetDismissed += (s, _) => tcs.TrySetResult();

            tapTarget.OuterCircleColor(Resource.Color.white)
                .OuterCircleAlpha(.8f)
                .TextTypeface(Typeface.SansSerif)
                .DimColor(Resource.Color.black)
                .TransparentTarget(true)
                .DrawShadow(true);

            // Kept so OnPause can dismiss the tip while it is still awaited here.
            _currentTapTargetView = TapTargetView.ShowFor(Activity, tapTarget, tapTargetListener);

            await tcs.Task;

            _currentTapTargetView = null;
        }

        protected virtual async Task ShowTip(string tip, View sourceView)
        {
            var tapTarget = TapTarget.ForView(sourceView, tip);
            await ShowTip(tapTarget);
        }

        /// <summary>
        /// The tip service calls this through the handler registered in OnCreateView. Fragments
        /// that can show a tip override it.
        /// </summary>
        protected virtual Task<TipHandlerResult> HandleTip(TipParameter tip)
        {
            // no implementation in base: handled by the view implementing this tip
            return Task.FromResult(TipHandlerResult.CannotShow);
        }

        /// <summary>
        /// Acts as a one-shot listener that removes itself on the first global layout, so the inset
        /// is applied only once, after the root has been laid out.
        /// </summary>
        private class StatusBarInsetsLayoutListener : Java.Lang.Object,
            ViewTreeObserver.IOnGlobalLayoutListener
        {
            private readonly BaseFragment<T> fragment;

            public StatusBarInsetsLayoutListener(BaseFragment<T> fragment)
            {
                this.fragment = fragment;
            }

            public void OnGlobalLayout()
            {
                fragment.View?.ViewTreeObserver?.RemoveOnGlobalLayoutListener(this);

                var rootView = fragment.View;
                var insets = ViewCompat.GetRootWindowInsets(rootView);

                // Insets are null when the view is not attached to a window. Because the listener
                // is already removed, no inset is applied and the step is not retried.
                if (insets != null)
                {
                    var statusBarInsets = insets.GetInsets(WindowInsetsCompat.Type.StatusBars());
                    var statusBarHeight = statusBarInsets.Top;

                    fragment.ApplyStatusBarInset(statusBarHeight);
                }
            }
        }
        /// <summary>
        /// Registered only when HandleBackPressed is true and tied to the view's lifecycle owner,
        /// so it goes away with the view.
        /// </summary>
        private class BaseFragmentBackPressedCallback : OnBackPressedCallback
        {
            private readonly BaseFragment<T> fragment;

            public BaseFragmentBackPressedCallback(BaseFragment<T> fragment) : base(true)
            {
                this.fragment = fragment;
            }

            public override void HandleOnBackPressed()
            {
                if (fragment.TryHandleBack())
                    return;

                // Disabling this callback for the re-dispatch lets the press reach the next
                // callback or the activity's default instead of looping back here. It is
                // re-enabled for later presses.
                Enabled = false;
                fragment.CurrentActivity.OnBackPressedDispatcher.OnBackPressed();
                Enabled = true;
            }
        }
    }
}
