/*
 * Shows a route's details in an activity: a coloured route number label, a list of schedule
 * entries and a loading indicator. OnCreate sets up the toolbar and the adapter first, then binds
 * the title, route colour, items and loading state. Item actions in the list call back through
 * DirectionVariantSelectedCommand with a "directionVariantId;serviceId" tag. The tag is matched
 * against the view model's RouteItems, and the match is passed to ShowScheduleCommand.
 */
using Android.Graphics;
using Android.OS;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.Linq;
using SytaRio.Core.ViewModels;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace SytaRio.Droid.Views
{
    public class RouteInfoView : BaseActivity<RouteInfoViewModel>
    {
        protected Toolbar _toolbar = null!;
        private TextView _routeNumberLabel = null!;
        private MvxRecyclerView _schedulesRecyclerView = null!;
        private RouteInfoItemAdapter _routeInfoItemAdapter = null!;

        protected override bool HasLoadingIndicator { get { return true; } }

        public MvxCommand<string> DirectionVariantSelectedCommand { get; set; } = null!;

        /// <summary>
        /// The getter returns the view model's value, not the colour the label shows. The setter,
        /// driven by the one-way binding, paints the label's background with the parsed colour, and
        /// any exception during parsing or painting leaves the label gray.
        /// </summary>
        public string RouteColor
        {
            get { return ViewModel.RouteColor; }
            set
            {
                try
                {
                    value.SafeParseColor(out Color parsedColor);
                    _routeNumberLabel.SetBackgroundColor(parsedColor);
                }
                catch
                {
                    _routeNumberLabel.SetBackgroundColor(Color.Gray);
                }
            }
        }

        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.view_route_info);

            SetupToolbar();
            // The adapter has to exist before the binding set below targets it for ItemsSource.
            SetupSchedulesRecyclerView();

            // The label is looked up before Apply because the one-way RouteColor binding calls the
            // setter, which uses the label, as soon as the bindings are applied.
            _routeNumberLabel = FindViewById<TextView>(Resource.Id.routeNumberLabel)!;

            var set = this.CreateBindingSet<RouteInfoView, RouteInfoViewModel>();
            set.Bind(SupportActionBar!)
                .For(v => v.Title)
                .To(vm => vm.Title)
                .OneTime();
            set.Bind(this)
                .For(v => v.RouteColor)
                .To(vm => vm.RouteColor)
                .OneWay();
            set.Bind(_routeInfoItemAdapter)
                .For(v => v.ItemsSource)
                .To(vm => vm.RouteItems)
                .OneWay();
            set.Bind(LoadingIndicator)
                .For(v => v.Visibility)
                .To(vm => vm.IsLoading)
                .WithConversion("Visibility")
                .OneWay();

            set.Apply();
        }

        private void SetupToolbar()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar)!;

            // If the layout has no toolbar, the support action bar and its up button are left
            // unset.
            if (_toolbar != null)
            {
                SetSupportActionBar(_toolbar);
                SupportActionBar!.SetDisplayHomeAsUpEnabled(true);
            }
        }

        private void SetupSchedulesRecyclerView()
        {
            _schedulesRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.schedulesRecyclerView)!;
            if (_schedulesRecyclerView != null)
            {
                // The command is passed to the adapter together with the row and header layouts
                // and the action view id, so item actions can call back with a tag string.
                DirectionVariantSelectedCommand = new MvxCommand<string>(OnDirectionVariantSelected);
                _routeInfoItemAdapter = new RouteInfoItemAdapter(
                    (IMvxAndroidBindingContext)BindingContext,
                    Resource.Layout.item_schedule,
                    Resource.Layout.item_schedule_header,
                    Resource.Id.item_schedule_action,
                    DirectionVariantSelectedCommand);
                _schedulesRecyclerView.SetAdapter(_routeInfoItemAdapter);
            }
        }

        private void OnDirectionVariantSelected(string tag)
        {
            // The tag must hold exactly two parts separated by ';': "12;WK" gives
            // directionVariantId "12" and serviceId "WK", and a tag with any other number of parts
            // is ignored.
            var components = tag.Split(';');
            if (components.Length != 2)
            {
                return;
            }
            var directionVariantId = components[0];
            var serviceId = components[1];

            // If no route item matches both ids, item is null and that null goes to CanExecute.
            var item = ViewModel.RouteItems.FirstOrDefault(i => i.DirectionVariantId == directionVariantId && i.ServiceId == serviceId);

            if (ViewModel.ShowScheduleCommand.CanExecute(item))
            {
                ViewModel.ShowScheduleCommand.Execute(item);
            }
        }
    }
}
