/*
 * Lets the user browse schedules by agency and route, with a horizontal agency list, a routes list
 * with dividers and a search field. Each edit of the search text is written to the view model's
 * SearchText, and then the routes adapter is told to redraw everything. Submitting the search only
 * hides the keyboard and clears focus. The search field's close button clears the query. The
 * loading indicator's visibility follows IsLoading.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CheeseBind;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using System;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels;
using AppCompatSearchView = AndroidX.AppCompat.Widget.SearchView;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace SytaRio.Droid.Views
{
    public class SchedulesView : BaseActivity<SchedulesViewModel>
    {
        private InputMethodManager _inputMethodManager = null!;
        private Toolbar _toolbar = null!;
        private MvxRecyclerView _agenciesRecyclerView = null!;
        private MvxRecyclerView _routesRecyclerView = null!;
        private AppCompatSearchView _searchView = null!;
        private ImageView _closeButton = null!;

        protected override bool HasLoadingIndicator { get { return true; } }

        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_schedules);
            SetToolbar();
            _inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService)!;

            _agenciesRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.agenciesRecyclerView)!;
            _agenciesRecyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));

            _searchView = FindViewById<AppCompatSearchView>(Resource.Id.searchView)!;
            // Not iconified by default, so the search field shows expanded and does not start as a
            // search icon.
            _searchView.SetIconifiedByDefault(false);
            _searchView.QueryTextChange += OnSearchTextChanged;
            _searchView.QueryTextSubmit += OnSearchTextSubmit;
            // The close button is the SearchView's own search_close_btn, found inside it.
            _closeButton = _searchView.FindViewById<ImageView>(Resource.Id.search_close_btn)!;
            _closeButton.Click += OnCancelSearchSubmit;

            _routesRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.routesRecyclerView)!;
            _routesRecyclerView.AddItemDecoration(new SimpleDividerItemDecoration(this, LinearLayoutManager.Horizontal));

            var set = this.CreateBindingSet<SchedulesView, SchedulesViewModel>();
            set.Bind(LoadingIndicator)
                .For(v => v.Visibility)
                .To(vm => vm.IsLoading)
                .WithConversion("Visibility")
                .OneWay();

            set.Apply();
        }

        private void SetToolbar()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar)!;
            _toolbar.Title = AppStrings.SchedulesViewTitle;

            SetSupportActionBar(_toolbar);
            SupportActionBar!.SetDisplayHomeAsUpEnabled(true);
        }

        private void OnSearchTextChanged(object? sender, AppCompatSearchView.QueryTextChangeEventArgs e)
        {
            ViewModel.SearchText = e.NewText;
            // The whole routes list is told to refresh after each change to SearchText, and an
            // adapter has to be set on the list by then.
            _routesRecyclerView.GetAdapter()!.NotifyDataSetChanged();
        }

        private void OnSearchTextSubmit(object? sender, AppCompatSearchView.QueryTextSubmitEventArgs e)
        {
            // The keyboard is hidden only when a focused view with a window token exists.
            if (CurrentFocus?.WindowToken != null)
            {
                _inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
                _searchView.ClearFocus();
            }
        }

        private void OnCancelSearchSubmit(object? sender, EventArgs e)
        {
            // Setting an empty query changes the text, which raises QueryTextChange, so SearchText
            // in the view model is cleared and the routes list refreshes.
            _searchView.SetQuery(string.Empty, true);
        }
    }
}
