/*
 * Shows the Description of an IncidentSimple in a table cell's single label. The binding is
 * created once a data context is set.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using System;
using SytaRio.Core.Entities;
using UIKit;

namespace SytaRio.iOS
{
	[Register("AlertCell")]
	public partial class AlertCell : MvxTableViewCell
	{
		public static readonly NSString Key = new NSString("AlertCell");
		public const string StringKey = "AlertCell";

		public static readonly UINib Nib = UINib.FromName("AlertCell", NSBundle.MainBundle);

		protected AlertCell(IntPtr handle) : base(handle)
		{
			// No binding mode is given, so the framework's default mode applies.
			this.DelayBind(() =>
			{
				var set = this.CreateBindingSet<AlertCell, IncidentSimple>();

				set.Bind(AlertLabel).To(vm => vm.Description);

				set.Apply();
			});
		}
	}
}
