/*
 * Fragment in the tabs frame that lists recent stops in a RecyclerView and lets a swipe reveal a
 * red Delete button for a row. After the base call inflates fragment_recent_stops, OnCreateView
 * attaches the swipe helper to the list field and binds the title once. The Delete button maps the
 * row index back to ViewModel.Stops and runs the view model's RemoveStop command.
 */
using AndroidX.RecyclerView.Widget;
using CheeseBind;
using ALVETRA.Xamarin.Android.Bindings;
using ALVETRA.Xamarin.Android.Bindings.DroidX;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using System.Collections.Generic;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using SytaRio.Droid.Views;
using static SytaRio.Core.ViewModels.RecentStopViewModel;

namespace SytaRio.Droid
{
    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxFragmentPresentation(typeof(Core.ViewModels.TabsViewModel), Resource.Id.frame_tabs, Tag = "RecentStopsViewModel")]
    public class RecentStopsView : BaseFragment<RecentStopsViewModel>
    {
        [BindView(Resource.Id.transports_list)]
        MvxRecyclerView _transportsList;

        protected override int LayoutResourceId
        {
            get
            {
                return Resource.Layout.fragment_recent_stops;
            }
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The helper is not kept in a field; InstantiateUnderlayButtons supplies the buttons
            // for each swiped row.
            new SwipeHelper(Context, _transportsList)
            {
                InstantiateUnderlayButtons = InitializeSwipeButtons
            };

            var bindingSet = this.CreateBindingSet<RecentStopsView, RecentStopsViewModel>();
            // OneTime reads the title once; later changes in the view model are not shown.
            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title).OneTime();
            bindingSet.Apply();

            return view;
        }

        /// <summary>
        /// Adds one red button to the swiped row; nameof(Strings.Delete) evaluates to the literal
        /// text "Delete".
        /// </summary>
        void InitializeSwipeButtons(object viewHolder, List<SwipeHelper.UnderlayButton> underlayButtons, int position)
        {
            var color = Context.GetColorByResourceId(Resource.Color.Red).ToPlatformColor();
            underlayButtons.Add(new SwipeHelper.UnderlayButton(nameof(Strings.Delete), color, (int index) =>
            {
                // The index selects from ViewModel.Stops, so the list's row order must match that
                // collection; CanExecute keeps a disabled command from running.
                RecentStopViewModel stop = ViewModel.Stops[index];

                if (ViewModel.RemoveStop.CanExecute(stop)) ViewModel.RemoveStop.Execute(stop);
            }));
        }
    }
}
