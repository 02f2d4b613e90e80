/*
 * Full-screen picker that lets the user filter a list and, in multi-select mode, confirm with a
 * Done toolbar action. Text typed in the SearchView goes into the view model's SearchText, and the
 * recycler adapter is then told to redraw; submitting only dismisses the keyboard. When the view
 * model sets NoBackNavigation, the up arrow becomes a clear icon and a back press runs the cancel
 * command when it can execute.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using SytaRio.Core.ViewModels.Generic;
using SytaRio.Droid.Views.Base;

namespace SytaRio.Droid.Views.Generic
{
    using SearchView = AndroidX.AppCompat.Widget.SearchView;

    [ActivityAttribute(Name = "sytario.droid.views.PickerView", ExcludeFromRecents = true)]
    [MvxActivityPresentation]
    public class PickerView : BaseActivityWithMenu<PickerViewModel>
    {
        private ImageView _closeButton;
        private InputMethodManager _inputMethodManager;
        private SearchView _searchView;
        private MvxRecyclerView _pickerRecyclerView;

        protected override bool HandleBackPressed => true;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.PickerView);

            // Stretches the window to the display's pixel size, for example 1080 by 2340, and
            // ignores taps outside it so a stray touch cannot close the picker.
            SetViewSize();
            SetFinishOnTouchOutside(false);

            SetOptionsMenu(Resource.Menu.doneMenu);
            // Done's title follows DoneTitle, it is shown only while MultiSelect is true, and taps
            // run DoneCommand.
            OptionsMenu.Bind(Resource.Id.action_done)
                .Title(vm => vm.DoneTitle)
                .Visible(vm => vm.MultiSelect)
                .Click(ViewModel.DoneCommand);

            _inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            _searchView = FindViewById<SearchView>(Resource.Id.searchView);
            // Keeps the search field expanded instead of collapsed into an icon.
            _searchView.SetIconifiedByDefault(false);
            _searchView.QueryTextChange += OnSearchTextChanged;
            _searchView.QueryTextSubmit += OnSearchTextSubmit;
            _closeButton = _searchView.FindViewById<ImageView>(Resource.Id.search_close_btn);
            _closeButton.Click += OnCancelSearchSubmit;
            _pickerRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.pickerRecyclerView);

            // Only the icon changes here; what a back press does is decided in TryHandleBack.
            if (ViewModel.NoBackNavigation)
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_clear_material);

            var set = this.CreateBindingSet<PickerView, PickerViewModel>();
            set.Bind(SupportActionBar).For(v => v.Title).To(vm => vm.Title).OneTime();
            set.Apply();
        }

        private void SetViewSize()
        {
            var metrics = new DisplayMetrics();
            Display.GetMetrics(metrics);
            if (metrics == null) return;
            
            Window.SetLayout(metrics.WidthPixels, metrics.HeightPixels);
        }

        protected override bool TryHandleBack()
        {
            // Cancel runs only when back navigation is off and the command can execute; otherwise
            // the base handling applies.
            if (ViewModel.NoBackNavigation && ViewModel.CancelCommand.CanExecute())
            {
                ViewModel.CancelCommand.Execute();
                return true;
            }

            return base.TryHandleBack();
        }

        private void OnSearchTextChanged(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            ViewModel.SearchText = e.NewText;
            // Redraws every row after the view model receives the new text.
            _pickerRecyclerView.GetAdapter().NotifyDataSetChanged();
        }

        private void OnSearchTextSubmit(object sender, SearchView.QueryTextSubmitEventArgs e)
        {
            // Without a focused window token there is no keyboard to hide, so nothing happens.
            if (CurrentFocus?.WindowToken != null)
            {
                _inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
                _searchView.ClearFocus();
            }
        }

        private void OnCancelSearchSubmit(object sender, EventArgs e)
        {
            // Clearing the text raises QueryTextChange, which sends the empty string to the view
            // model through OnSearchTextChanged.
            _searchView.SetQuery(string.Empty, true);
        }
    }
}
