/*
 * Lets the user edit filters, with menu actions for applying them and, when resetting is allowed,
 * for clearing them. The menu resource is chosen once at creation from
 * ResetFiltersCommand.CanExecute, and the apply action is bound in both cases. The Filters
 * property works only as a change signal from the view model: its getter reads ViewModel.Filters
 * and its setter refreshes the list adapter. When there is just one filter, the root layout is
 * hidden.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ViewModels.Generic;
using SytaRio.Droid.Views.Base;

namespace SytaRio.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(ExcludeFromRecents = true, Name = "sytario.droid.views.FiltersView")]
    public class FiltersView : BaseActivityWithMenu<FiltersViewModel>
    {
        #region Properties

        private LinearLayout _rootView;
        private MvxRecyclerView _filtersRecyclerView;

        /// <summary>
        /// The setter ignores the value; the adapter reads the view model, so a refresh is all that
        /// is needed.
        /// </summary>
        public Dictionary<Filter, List<PickerItem>> Filters
        {
            get { return ViewModel.Filters; }
            set
            {
                _filtersRecyclerView.GetAdapter().NotifyDataSetChanged();
            }
        }

        #endregion

        #region Lifecycle

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.filtersView);

            _rootView = FindViewById<LinearLayout>(Resource.Id.filtersView_root);
            _filtersRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.filters_recyclerview);

            // Checked only here, so the menu layout stays fixed for the life of the activity.
            if (ViewModel.ResetFiltersCommand.CanExecute())
            {
                SetOptionsMenu(Resource.Menu.filters_practice_mode);
                OptionsMenu.Bind(Resource.Id.clear_all_action)
                    .Title(vm => vm.ResetActionTitle)
                    .Click(ViewModel.ResetFiltersCommand);
            }
            else
            {
                SetOptionsMenu(Resource.Menu.filters);
            }

            // Bound in both branches, so both menu resources must contain apply_filters_action.
            OptionsMenu.Bind(Resource.Id.apply_filters_action)
                .Title(vm => vm.MainActionTitle)
                .Click(ViewModel.ApplyFiltersCommand);

            var bindingSet = this.CreateBindingSet<FiltersView, FiltersViewModel>();
            bindingSet.Bind(SupportActionBar).For(v => v.Title).To(vm => vm.Title).OneTime();
            // One-way: each change to the view model's Filters calls the setter and redraws the
            // list.
            bindingSet.Bind(this).For(v => v.Filters).To(vm => vm.Filters).OneWay();
            bindingSet.Apply();

            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back);

            // With exactly one filter, the root layout is set to Gone.
            if (ViewModel.TotalFiltersCount == 1)
            {
                _rootView.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        #endregion
    }
}
