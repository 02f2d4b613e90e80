/*
 * Hides the action bar title and centres the toolbar logo by setting the toolbar's left content
 * inset to half the screen width left over beside the logo. SetToolbar runs the base toolbar setup
 * first, and only does this work when an activity is attached.
 */
using Android.Widget;
using AndroidX.AppCompat.App;
using CheeseBind;
using Google.Android.Material.Button;
using Microsoft.Maui.Devices;
using MvvmCross.Platforms.Android.Views.Fragments;
using SytaRio.Core;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels;
using Android.Util;

namespace SytaRio.Droid.Views
{
	public abstract class BaseLogoFragment<T> : BaseFragment<T> where T: BaseViewModel
	{
		public const int LogoWidthDp = 175;
		[BindView(Resource.Id.tool_bar_logo_image_view)] protected ImageView _toolbarLogo;

		protected override void SetToolbar(Android.Views.View view)
		{
			base.SetToolbar(view);

			if (CurrentActivity != null)
			{
				((AppCompatActivity)CurrentActivity).SupportActionBar.SetDisplayShowTitleEnabled(false);
				CenterLogoInToolbar();
			}
		}

		protected virtual void CenterLogoInToolbar()
		{
			var width = DeviceDisplay.Current.MainDisplayInfo.Width;
			// LogoWidthDp must match the logo's width in the layout, or the logo goes off centre.
			var toolbarLogoWidth = TypedValue.ApplyDimension(ComplexUnitType.Dip, LogoWidthDp,
				Context.Resources.DisplayMetrics);

			// The cast applies before the division, so the halving is integer division: on a 1080
			// px wide screen at density 3, the logo is 525 px and the inset is (1080 - 525) / 2 =
			// 277.
			var inset = (int)(width - toolbarLogoWidth) / 2;
			Toolbar.SetContentInsetsAbsolute(inset, 0);
		}
	}
}
