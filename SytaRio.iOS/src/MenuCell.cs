/*
 * Plain menu row with no bindings: whoever configures the cell sets Title, which reads and writes
 * the text of the lblTitle outlet directly.
 */
using Foundation;
using System;
using UIKit;

namespace SytaRio.iOS
{
	[Register("MenuCell")]
	public class MenuCell : MvvmCross.Platforms.Ios.Binding.Views.MvxTableViewCell
	{
		public static readonly UINib Nib = UINib.FromName("MenuCell", NSBundle.MainBundle);
		public static readonly NSString Key = new NSString("MenuCell");

		public const string StringKey = "MenuCell";

		public MenuCell(IntPtr handle) : base(handle)
		{
		}

		public string Title { get { return lblTitle.Text; } set { lblTitle.Text = value; } }

		[Outlet]
		UILabel lblTitle { get; set; }

		void ReleaseDesignerOutlets()
		{
			if (lblTitle != null)
			{
				lblTitle.Dispose();
				lblTitle = null;
			}
		}
	}
}
