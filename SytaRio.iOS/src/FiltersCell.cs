/*
 * Displays one filter as a label/value pair with a disclosure indicator, bound to a KeyValuePair
 * whose key is the Filter and whose value is its list of PickerItems. Label and Value only forward
 * to the two outlet labels, so that they can serve as binding targets.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using System;
using System.Collections.Generic;
using SytaRio.Core;
using SytaRio.Core.ViewModels.Generic;
using UIKit;
using SytaRio.iOS.Views.Generic;

namespace SytaRio.iOS
{

	[Register("FiltersCell")]
	public class FiltersCell : BaseCell
	{
		public static readonly UINib Nib = UINib.FromName("FiltersCell", NSBundle.MainBundle);
		public static readonly NSString Key = new NSString("FiltersCell");
		public const string StringKey = "FiltersCell";

		public string Label
		{
			get => LabelField.Text;
			set => LabelField.Text = value;
		}

		public string Value
		{
			get => ValueField.Text;
			set => ValueField.Text = value;
		}

		public FiltersCell(IntPtr handle) : base(handle)
		{
			this.DelayBind(Initialize);
		}

		private void Initialize()
		{
			DisclosureIndicatorVisible = true;
			var set = this.CreateBindingSet<FiltersCell, KeyValuePair<Filter, List<PickerItem>>>();
			set.Bind(this).For(v => v.Label).To(vm => vm.Key).WithConversion(ConverterHolder.EnumToStringConverter).OneTime();
			set.Bind(this).For(v => v.Value).To(vm => vm.Value).WithConversion(ConverterHolder.PickerItemsConverter).TwoWay();
			set.Apply();
		}

		public override void PrepareForReuse()
		{
			// Resets the indicator and both texts so that a recycled cell shows nothing from its
			// previous row until the new data context rebinds it.
			base.PrepareForReuse();

			DisclosureIndicatorVisible = true;
			Label = string.Empty;
			Value = string.Empty;
		}

		[Outlet]
		UILabel LabelField { get; set; }

		[Outlet]
		UILabel ValueField { get; set; }

		void ReleaseDesignerOutlets()
		{
			if (ValueField != null)
			{
				ValueField.Dispose();
				ValueField = null;
			}

			if (LabelField != null)
			{
				LabelField.Dispose();
				LabelField = null;
			}
		}
	}
}
