/*
 * Shows one agency's name in a collection view cell. One-way bindings recolour the label text and
 * the root view background whenever the bound item's IsSelected flag changes.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using System;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS
{
	[Register("AgenciesCollectionCell")]
	public partial class AgenciesCollectionCell : MvxCollectionViewCell
	{
		public static readonly NSString Key = new NSString("AgenciesCollectionCell");
		public const string StringKey = "AgenciesCollectionCell";

		public static readonly UINib Nib = UINib.FromName("AgenciesCollectionCell", NSBundle.MainBundle);

		public AgenciesCollectionCell(IntPtr handle) : base(handle)
		{
			// DelayBind holds Initialize back until a data context is assigned, so the bindings
			// are not built in the constructor.
			this.DelayBind(Initialize);
		}

		void Initialize()
		{
			var set = this.CreateBindingSet<AgenciesCollectionCell, ScheduleAgencyViewModel>();
			set.Bind(NameLabel).To(vm => vm.Name).OneWay();
			set.Bind(NameLabel).For(l => l.TextColor).To(vm => vm.IsSelected).WithConversion(ConverterHolder.SelectionToColorConverter).OneWay();
			set.Bind(RootView).For(l => l.BackgroundColor).To(vm => vm.IsSelected).WithConversion(ConverterHolder.SelectionToBackgroundColorConverter).OneWay();
			set.Apply();
		}
	}
}
