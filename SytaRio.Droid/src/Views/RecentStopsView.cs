/*
 * Shows the recently used stops as a fragment inside the tabbed host, with a horizontal schedule
 * strip above the stop list. Once the layout is inflated it sets up the strip's layout manager,
 * attaches swipe-to-delete buttons to the stop list and binds the title. The fragment adds its
 * options menu to the host activity only while it is resumed. Menu and swipe actions go to the
 * view model's commands, and each command runs only when its CanExecute allows.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using CheeseBind;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Collections.Generic;
using System.Threading.Tasks;
using SytaRio.Core;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    [MvxFragmentPresentation(
        FragmentContentId = Resource.Id.content_frame,
        Tag = "RecentStopsViewModel",
        ActivityHostViewModelType = typeof(TabsViewModel))]
    public class RecentStopsView : BaseFragment<RecentStopsViewModel>
    {
        [BindView(Resource.Id.scheduleList)]
        private MvxRecyclerView _scheduleList;

        [BindView(Resource.Id.stopList)]
        private MvxRecyclerView _stopList;

        protected override int LayoutResourceId => Resource.Layout.fragment_recent_stops;

        public override View? OnCreateView(
            LayoutInflater inflater,
            ViewGroup? container,
            Bundle? savedInstanceState)
        {
            // The BindView fields below are used straight after this call, so the base call has to
            // inflate the layout and fill them first.
            var view = base.OnCreateView(
                inflater,
                container,
                savedInstanceState);

            _scheduleList.SetLayoutManager(
                new LinearLayoutManager(Context, LinearLayoutManager.Horizontal, false));

            // The helper asks InitializeSwipeButtons for the buttons each time it needs them for a
            // row.
            new SwipeHelper(Context, _stopList)
                .InstantiateUnderlayButtons = InitializeSwipeButtons;

            var bindings =
                this.CreateBindingSet<RecentStopsView, RecentStopsViewModel>();

            // A one-time binding copies Title when Apply runs, and later changes on the view model
            // do not reach the fragment.
            bindings
                .Bind(this)
                .For(v => v.Title)
                .To(vm => vm.Title)
                .OneTime();

            bindings.Apply();

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // The menu provider is registered here and removed in OnPause, so the fragment's menu
            // items show only while it is in the foreground.
            CurrentActivity.AddMenuProvider(this);
        }

        public override void OnPause()
        {
            base.OnPause();
            CurrentActivity.RemoveMenuProvider(this);
        }

        private void InitializeSwipeButtons(
            object viewHolder,
            List<SwipeHelper.UnderlayButton> underlayButtons,
            int position)
        {
            // The colour is resolved again each time the helper asks for buttons.
            var color = Context.GetColorByResourceId(
                Resource.Color.mediumGray)
                .ToPlatformColor();

            underlayButtons.Add(
                new SwipeHelper.UnderlayButton(
                    AppStrings.Delete,
                    color,
                    index =>
                    {
                        // The swipe index is used directly as a position in ViewModel.Stops, so
                        // the stop list must show its rows in the same order as Stops.
                        var stop = ViewModel.Stops[index];

                        if (ViewModel.RemoveStop.CanExecute(stop))
                        {
                            ViewModel.RemoveStop.Execute(stop);
                        }
                    }));
        }

        public override void OnCreateMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateMenu(menu, inflater);

            inflater.Inflate(Resource.Menu.recent_stops, menu);
        }

        public override bool OnMenuItemSelected(IMenuItem item)
        {
            // The base handler gets the first chance, and only items it leaves unhandled are
            // checked here.
            if (base.OnMenuItemSelected(item))
            {
                return true;
            }

            if (item.ItemId == Resource.Id.menu_clear_recent &&
                ViewModel.ClearRecent.CanExecute())
            {
                ViewModel.ClearRecent.Execute();
                return true;
            }

            // Returning false lets other menu providers or the activity handle the item.
            return false;
        }

        protected override async Task<TipHandlerResult> HandleTip(TipParameter tip)
        {
            // This tip type is reported as shown without any further action here, and every other
            // tip type goes to the base handler.
            if (tip.TipType == TipType.RecentStopsView)
            {
                return TipHandlerResult.Shown;
            }

            return await base.HandleTip(tip);
        }
    }
}
