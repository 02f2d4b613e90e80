/*
 * Popover screen for choosing a trip time. A segmented control picks the time type and a date
 * picker picks the hour and minute. Both values are exposed as properties bound two-way to
 * TripTimeViewModel. When a control changes, it raises the matching Changed event, and MvvmCross
 * uses that event to push the value back to the view model. The navigation bar holds the close and
 * set-time buttons, whose titles and commands also come from the view model.
 */
using System;
using CoreGraphics;
using ALVETRA.Xamarin.iOS;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Platforms.Ios.Views;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS.Views
{
    [MvxFromStoryboard]
    [MvxPopoverPresentation(WrapInNavigationController = true)]
    [Register("TripTimeView")]
    public partial class TripTimeView : BaseView<TripTimeViewModel>
    {
        /// <summary>
        /// This is the backing field for TripTimeType. The segment handler writes it directly, so
        /// the segment is not set again.
        /// </summary>
        TripTimeType _tripTimeType;

        public event EventHandler TripTimeTypeChanged;
        public event EventHandler TripDateTimeChanged;

        public SytaRio.Core.TripTimeType TripTimeType
        {
            get { return _tripTimeType; }
            set
            {
                _tripTimeType = value;
                // The enum value is cast straight to a segment index, so the segment order must
                // follow the enum's values.
                TimeTypeSwitch.SelectedSegment = (int)value;
            }
        }

        public DateTime TripDateTime
        {
            get
            {
                // Takes today's date from UTC and only the hour and minute from the picker,
                // dropping the seconds. The result is read as UTC and converted to local time. For
                // example, a picker at 14:37:52 becomes today at 14:37:00 UTC, then local time.
                DateTime now = DateTime.UtcNow;
                DateTime time = TimePicker.Date.NSDateToDateTime();
                return new DateTime(now.Year, now.Month, now.Day, time.Hour, time.Minute, 0, DateTimeKind.Utc).ToLocalTime();
            }
            set
            {
                var nsDate = value.DateTimeToNSDate();
                // Sets the picker without animation.
                TimePicker.SetDate(nsDate, false);
            }
        }

        public TripTimeView(IntPtr handle) : base(handle)
        {
            // Popover of 300 by 300 points with its arrow pointing down, set in the constructor.
            ModalPresentationStyle = UIModalPresentationStyle.Popover;
            PreferredContentSize = new CGSize(300, 300);
            PopoverPresentationController.PermittedArrowDirections = UIPopoverArrowDirection.Down;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // These handlers raise the Changed events that the two-way bindings below listen to.
            TimeTypeSwitch.ValueChanged += OnTimeTypeSwitchValueChanged;
            TimePicker.ValueChanged += OnTimePickerValueChanged;

            NavigationItem.LeftBarButtonItem = new UIBarButtonItem { TintColor = Theme.AccentColor };
            NavigationItem.RightBarButtonItem = new UIBarButtonItem { TintColor = Theme.AccentColor, Style = UIBarButtonItemStyle.Done };

            var bindingSet = this.CreateBindingSet<TripTimeView, TripTimeViewModel>();
            bindingSet.Bind(this)
                .For(v => v.Title)
                .To(vm => vm.Title)
                .OneWay();

            bindingSet.Bind(this.NavigationItem.LeftBarButtonItem)
                .For(v => v.Title)
                .To(vm => vm.SecondaryActionTitle);

            bindingSet.Bind(this.NavigationItem.LeftBarButtonItem)
                .To(vm => vm.CloseCommand);

            bindingSet.Bind(this.NavigationItem.RightBarButtonItem)
                .For(v => v.Title)
                .To(vm => vm.MainActionTitle);

            bindingSet.Bind(this.NavigationItem.RightBarButtonItem)
                .To(vm => vm.SetTimeCommand);

            // MvvmCross finds the TripTimeTypeChanged and TripDateTimeChanged events by name to
            // carry view changes back for these two-way bindings.
            bindingSet.Bind(this)
                .For(v => v.TripTimeType)
                .To(vm => vm.TripTimeType)
                .TwoWay();

            bindingSet.Bind(this)
                .For(v => v.TripDateTime)
                .To(vm => vm.TripDateTime)
                .TwoWay();

            bindingSet.Apply();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            // The same white, shadowless look is used for the standard, compact and scroll-edge
            // states, so the bar looks the same in each.
            UINavigationBarAppearance appearance = new UINavigationBarAppearance();
            appearance.BackgroundColor = UIColor.White;
            appearance.ShadowColor = UIColor.Clear;

            this.NavigationController.NavigationBar.StandardAppearance = appearance;
            this.NavigationController.NavigationBar.CompactAppearance = appearance;
            this.NavigationController.NavigationBar.ScrollEdgeAppearance = appearance;

            NavigationController.NavigationBar.BackgroundColor = UIColor.White;
            NavigationController.NavigationBar.ShadowImage = UIColor.White.ToUIImage();
        }

        void OnTimeTypeSwitchValueChanged(object sender, EventArgs e)
        {
            // Casts the segment index back to the enum, then notifies the binding.
            _tripTimeType = (TripTimeType)TimeTypeSwitch.SelectedSegment;

            TripTimeTypeChanged?.Invoke(this, EventArgs.Empty);
        }

        void OnTimePickerValueChanged(object sender, EventArgs e)
        {
            TripDateTimeChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
