/*
 * Collection cell showing one upcoming arrival. Once a data context arrives, its single label gets
 * its text from the whole Arrival through ArrivalToTimeString. Its color comes from whether the
 * arrival's stop data is realtime.
 */
using System;
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Binding.BindingContext;
using UIKit;
using SytaRio.Core.Entities;
using SytaRio.Core.ViewModels;

namespace SytaRio.iOS
{
	[Register(nameof(UpcomingArrivalsCell))]
    public class UpcomingArrivalsCell : MvxCollectionViewCell
	{
        public static readonly NSString Key = new NSString(nameof(UpcomingArrivalsCell));
        public static readonly UINib Nib = UINib.FromName(nameof(UpcomingArrivalsCell), NSBundle.MainBundle);

        public UpcomingArrivalsCell(IntPtr handle) : base (handle)
        {
            this.DelayBind(InitializeBindings);
        }

        private void InitializeBindings()
        {
            // The binding source is the Arrival entity itself, not a view model.
            var set = this.CreateBindingSet<UpcomingArrivalsCell, Arrival>();

            set.Bind(Label)
               .To(vm => vm)
               .WithConversion(ConverterHolder.ArrivalToTimeString)
               .OneWay();

            // Color tracks OnStop.IsRealtime apart from the text, so the two bindings update
            // independently.
            set.Bind(Label)
               .For(l => l.TextColor)
               .To(vm => vm.OnStop.IsRealtime)
               .WithConversion(ConverterHolder.RealtimeColorConverter)
               .OneWay();

            set.Apply();
        }

        [Outlet]
        private UILabel Label { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (Label != null)
            {
                Label.Dispose();
                Label = null;
            }
        }
    }
}
