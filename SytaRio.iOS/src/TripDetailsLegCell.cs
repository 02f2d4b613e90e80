/*
 * Table cell for one step of a trip. Once a data context arrives, its bindings show the step's
 * time, stop and description, plus its leg's duration, route name, frequency and transport icon.
 * The connecting line and top circle are colored by the leg's transport type. The step's
 * IsStartDestination and IsFinalDestination flags decide which marker image shows, and the final
 * step hides the line and most leg details. Cells come either from table reuse through Nib and Key
 * or directly from Create.
 */
using System;
using System.Drawing;
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.ViewModels;
using MvvmCross.Binding.BindingContext;
using UIKit;
using SytaRio.Core.Entities;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.iOS
{
	[Register(nameof(TripDetailsLegCell))]
	public class TripDetailsLegCell : MvxTableViewCell
    {
        /// <summary>
        /// Nib loads the same-named nib from the main bundle; Key and StringKey carry that name as
        /// a reuse identifier in NSString and string form.
        /// </summary>
        public static readonly UINib Nib = UINib.FromName(nameof(TripDetailsLegCell), NSBundle.MainBundle);
        public static readonly NSString Key = new NSString(nameof(TripDetailsLegCell));
        public const string StringKey = nameof(TripDetailsLegCell);

        /// <summary>
        /// Takes the first top-level object of the nib, so that object must be this cell class or
        /// the cast throws InvalidCastException.
        /// </summary>
        public static TripDetailsLegCell Create()
        {
            return (TripDetailsLegCell)Nib.Instantiate(null, null)[0];
        }

        public TripDetailsLegCell(IntPtr handle) : base (handle)
		{
            this.DelayBind(InitializeBindings);
		}

        private void InitializeBindings()
        {
            // Bindings read a TripStepItemViewModel; the Leg paths reach into its leg for
            // duration, route, frequency, accessible text and the colors and icon.
            var set = this.CreateBindingSet<TripDetailsLegCell, TripStepItemViewModel>();

            // 'hh:mm tt' is a .NET custom date format: 2:05 in the afternoon shows as 02:05 PM in
            // an English culture.
            set.Bind(TimeLabel)
               .To(vm => vm.Date)
               .WithConversion(ConverterHolder.DateTimeFormatConverter, "hh:mm tt")
               .OneWay();

            // Screen readers hear the leg's accessible text rather than the formatted time shown.
            set.Bind(TimeLabel)
              .For(r => r.AccessibilityLabel)
              .To(vm => vm.Leg.AccessibleText)
              .OneWay();

            set.Bind(DurationLabel)
               .To(vm => vm.Leg.Duration)
               .WithConversion(ConverterHolder.TimeSpanToTextConverter)
               .OneWay();

            set.Bind(DetailsLabel)
               .To(vm => vm.Description)
               .OneWay();

            // The start and end markers take their Hidden state from the destination flags through
            // InvertBooleanConverter, unlike the leg-detail views further down, which bind
            // IsFinalDestination to Hidden directly.
            set.Bind(ImageStart)
               .For(vm => vm.Hidden)
               .To(vm => vm.IsStartDestination)
               .WithConversion(ConverterHolder.InvertBooleanConverter)
               .OneWay();

            set.Bind(ImageEnd)
               .For(vm => vm.Hidden)
               .To(vm => vm.IsFinalDestination)
               .WithConversion(ConverterHolder.InvertBooleanConverter)
               .OneWay();

            // Line and circle pass the same leg through the same converter, so both get the same
            // color.
            set.Bind(LineView)
               .For(vm => vm.BackgroundColor)
               .To(vm => vm.Leg)
               .WithConversion(ConverterHolder.TransportTypeToColorConverter)
               .OneWay();

            set.Bind(CircleTopView)
               .For(vm => vm.BackgroundColor)
               .To(vm => vm.Leg)
               .WithConversion(ConverterHolder.TransportTypeToColorConverter)
               .OneWay();

            set.Bind(ImageTransportType)
               .For(v => v.Image)
               .To(vm => vm.Leg)
               .WithConversion(ConverterHolder.LegToIconConverter,"gray")
               .OneWay();

            set.Bind(StopNameLabel)
               .To(vm => vm.StopName)
               .OneWay();

            set.Bind(RouteNameLabel)
               .To(vm => vm.Leg.RouteName)
               .OneWay();

            set.Bind(FrequencyLabel)
               .To(vm => vm.Leg.Frequency)
               .OneWay();

            // A true IsFinalDestination hides the line and the leg details below; RouteNameLabel
            // and TimeLabel have no such binding and stay visible.
            set.Bind(LineView)
               .For(vm => vm.Hidden)
               .To(vm => vm.IsFinalDestination)
               .OneWay();

            set.Bind(StopNameLabel)
               .For(vm => vm.Hidden)
               .To(vm => vm.IsFinalDestination)
               .OneWay();

            set.Bind(FrequencyLabel)
               .For(vm => vm.Hidden)
               .To(vm => vm.IsFinalDestination)
               .OneWay();

            set.Bind(DetailsLabel)
               .For(vm => vm.Hidden)
               .To(vm => vm.IsFinalDestination)
               .OneWay();

            set.Bind(ImageTransportType)
               .For(vm => vm.Hidden)
               .To(vm => vm.IsFinalDestination)
               .OneWay();

            set.Bind(DurationLabel)
               .For(vm => vm.Hidden)
               .To(vm => vm.IsFinalDestination)
               .OneWay();

            set.Apply();
        }

        [Outlet]
        private UIView CircleTopView { get; set; }

        [Outlet]
        private UILabel DetailsLabel { get; set; }

        [Outlet]
        private UILabel DurationLabel { get; set; }

        [Outlet]
        private UILabel FrequencyLabel { get; set; }

        [Outlet]
        private UIImageView ImageEnd { get; set; }

        [Outlet]
        private UIImageView ImageStart { get; set; }

        [Outlet]
        private UIImageView ImageTransportType { get; set; }

        [Outlet]
        private UIView LineView { get; set; }

        [Outlet]
        private UILabel RouteNameLabel { get; set; }

        [Outlet]
        private UILabel StopNameLabel { get; set; }

        [Outlet]
        private UILabel TimeLabel { get; set; }

        /// <summary>
        /// Disposes and nulls each outlet that is still set; the order differs from the
        /// declarations, and each block stands on its own.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (RouteNameLabel != null)
            {
                RouteNameLabel.Dispose();
                RouteNameLabel = null;
            }

            if (CircleTopView != null)
            {
                CircleTopView.Dispose();
                CircleTopView = null;
            }

            if (DetailsLabel != null)
            {
                DetailsLabel.Dispose();
                DetailsLabel = null;
            }

            if (DurationLabel != null)
            {
                DurationLabel.Dispose();
                DurationLabel = null;
            }

            if (FrequencyLabel != null)
            {
                FrequencyLabel.Dispose();
                FrequencyLabel = null;
            }

            if (ImageEnd != null)
            {
                ImageEnd.Dispose();
                ImageEnd = null;
            }

            if (ImageStart != null)
            {
                ImageStart.Dispose();
                ImageStart = null;
            }

            if (ImageTransportType != null)
            {
                ImageTransportType.Dispose();
                ImageTransportType = null;
            }

            if (LineView != null)
            {
                LineView.Dispose();
                LineView = null;
            }

            if (StopNameLabel != null)
            {
                StopNameLabel.Dispose();
                StopNameLabel = null;
            }

            if (TimeLabel != null)
            {
                TimeLabel.Dispose();
                TimeLabel = null;
            }
        }
    }
}
