/*
 * Runs a search bottom sheet. The keyboard's search action sends the typed query to SearchCommand,
 * results fill a recycler list, and recent entries can be swiped to show a delete button. Keyboard
 * focus waits on the search tip. If the settings do not yet list that tip as shown, OnStart
 * subscribes to TipDismissedMessage and focuses the input only after the tip is dismissed;
 * otherwise it focuses at once. The subscription token is disposed on dismissal or in OnStop,
 * whichever comes first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CheeseBind;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using SytaRio.Core;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels;
using SytaRio.Droid.Helpers;

namespace SytaRio.Droid.Views
{
    public class SearchView : BottomSheetBaseFragment<SearchViewModel>
    {
        [BindView(Resource.Id.search_layout)]
        private View _searchLayout;

        [BindView(Resource.Id.searchResultList)]
        private MvxRecyclerView _searchResultList;

        [BindView(Resource.Id.searchInput)]
        private EditText _searchInput;

        /// <summary>
        /// Non-null only while waiting for the search tip to be dismissed. The null check in
        /// OnStart keeps a repeated start from subscribing twice.
        /// </summary>
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _tipDismissedToken;

        protected override bool HandleBackPressed => true;

        protected override bool HasLoadingIndicator => true;

        protected override int LayoutResourceId => Resource.Layout.searchView;

        protected override View BottomSheetView => _searchLayout;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _searchResultList.SetLayoutManager(new LinearLayoutManager(Activity));
            // Scrolling the results hides the keyboard opened for the search input.
            _searchResultList.AddOnScrollListener(new HideKeyboardOnScrollListener(_searchInput));
            _searchInput.EditorAction += OnSearchEditorAction;

            var swipeHelper = new SwipeHelper(Context, _searchResultList);
            // Called per swiped row to fill in its underlay buttons. The callback adds none unless
            // recents are showing.
            swipeHelper.InstantiateUnderlayButtons = InitializeRecentSwipeButtons;

            MvxFluentBindingDescriptionSet<SearchView, SearchViewModel> set = this.CreateBindingSet<SearchView, SearchViewModel>();
            _ = set.Bind(LoadingIndicator).For(v => v.Visibility).To(vm => vm.IsSearchLoading).WithConversion("Visibility").OneWay();
            set.Apply();
        }

        public override void OnStart()
        {
            base.OnStart();
            if (IsSearchTipPending())
            {
                if (_tipDismissedToken is null)
                {
                    _tipDismissedToken = MessengerService.Subscribe<TipDismissedMessage>(OnTipDismissed);
                }
            }
            else
            {
                FocusSearchInput();
            }
        }

        public override void OnStop()
        {
            _tipDismissedToken?.Dispose();
            _tipDismissedToken = null;
            base.OnStop();
        }

        private bool IsSearchTipPending()
        {
            List<TipType> shown = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>().Settings.ShownTips;
            // A null list of shown tips counts as the tip still pending.
            return shown is null || !shown.Contains(TipType.SearchView);
        }

        private void OnTipDismissed(TipDismissedMessage message)
        {
            if (message.TipType != TipType.SearchView)
            {
                return;
            }

            _tipDismissedToken?.Dispose();
            _tipDismissedToken = null;

            // If the fragment has no Activity, nothing is focused. Otherwise focusing is posted to
            // the UI thread because it touches views.
            Activity?.RunOnUiThread(FocusSearchInput);
        }

        private void InitializeRecentSwipeButtons(RecyclerView.ViewHolder viewHolder, List<SwipeHelper.UnderlayButton> underlayButtons, int position)
        {
            // Swipe buttons are offered only for recent items whose position lies within
            // DisplayedItems.
            if (!ViewModel.IsShowingRecents || position < 0 || ViewModel.DisplayedItems is null || position >= ViewModel.DisplayedItems.Count)
            {
                return;
            }

            Android.Graphics.Color color = Context.GetColorByResourceId(Resource.Color.red).ToPlatformColor();
            underlayButtons.Add(new SwipeHelper.UnderlayButton(AppStrings.Delete, color, index =>
            {
                // The index is checked again on tap, since DisplayedItems can change between
                // building the button and the tap.
                if (ViewModel.DisplayedItems is null || index < 0 || index >= ViewModel.DisplayedItems.Count)
                {
                    return;
                }

                SearchResultItemViewModel item = ViewModel.DisplayedItems[index];

                if (ViewModel.RemoveRecentCommand.CanExecute(item))
                {
                    ViewModel.RemoveRecentCommand.Execute(item);
                }
            }));
        }

        private void OnSearchEditorAction(object sender, TextView.EditorActionEventArgs args)
        {
            if (args.ActionId == Android.Views.InputMethods.ImeAction.Search)
            {
                ViewModel.SearchCommand.Execute(_searchInput.Text);
            }
        }

        private void FocusSearchInput()
        {
            if (_searchInput is null)
            {
                return;
            }

            // The keyboard is requested only if the input actually took focus.
            if (_searchInput.RequestFocus())
            {
                var inputMethodManager = Activity?.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
                _ = inputMethodManager?.ShowSoftInput(_searchInput, 0);
            }
        }

        protected override async Task<TipHandlerResult> HandleTip(TipParameter tip)
        {
            if (tip.TipType == TipType.SearchView)
            {
                // The search tip can be shown right away; every other tip type is left to the base
                // handling.
                return TipHandlerResult.ReadyToShow;
            }
            return await base.HandleTip(tip);
        }
    }
}
