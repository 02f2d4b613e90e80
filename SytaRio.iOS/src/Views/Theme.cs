/*
 * Holds the app's shared colors as static fields and sets the navigation bar and status bar look.
 */
using CoreGraphics;
using ALVETRA.Xamarin.iOS;
using UIKit;

namespace SytaRio.iOS.Views
{
	public class Theme
	{
		/// <summary>
		/// The colors are created once, when the class is first used. Some fields share a value:
		/// AccentColor and BlueMarkerColor use the same hex, as do CarColor and WalkColor, and
		/// MetroColor, BicycleColor and BusColor.
		/// </summary>
		public static readonly UIColor AccentColor = 0x2A81E6.FromHex();

		public static readonly UIColor RoutePolylineColor = 0x18AEF4.FromHex();
		public static readonly UIColor AreaCircleStrokeColor = UIColor.FromRGB(33, 150, 243);

		public static readonly UIColor RealtimeLegendColor = UIColor.FromRGB(181, 255, 65);
		public static readonly UIColor RealtimeNearbyColor = UIColor.FromRGB(27, 161, 41);

		public static readonly UIColor ScheduledLegendColor = UIColor.White;
		
		public static readonly UIColor ScheduleMinutesColorNormal = UIColor.FromRGB(180, 180, 180);
		public static readonly UIColor ScheduleMinutesColorSelected = UIColor.FromRGB(35, 127, 233);

		public static readonly UIColor CarColor = 0x9b9b9b.FromHex();
		public static readonly UIColor WalkColor = 0x9b9b9b.FromHex();
		public static readonly UIColor MetroColor = 0x00B3FD.FromHex();
		public static readonly UIColor BicycleColor = 0x00B3FD.FromHex();
		public static readonly UIColor BusColor = 0x00B3FD.FromHex();

		public static readonly UIColor RedMetroColor = 0xD53D2F.FromHex();
		public static readonly UIColor GreenMetroColor = 0x009D57.FromHex();
		public static readonly UIColor BlueMetroColor = 0x0D7BBA.FromHex();
		public static readonly UIColor YellowMetroColor = 0xF2D90F.FromHex();
		public static readonly UIColor OrangeMetroColor = 0xF89138.FromHex();
		public static readonly UIColor SilverMetroColor = 0xA8A8A8.FromHex();

		public static readonly UIColor ArrivalCirculatorButtonRed = 0xF9A19A.FromHex();
		public static readonly UIColor ArrivalNormalButtonWhite = UIColor.White;
		public static readonly UIColor ArrivalCirculatorButtonSelected = 0xF44336.FromHex();
		public static readonly UIColor ArrivalNormalButtonSelected = 0x4A90E2.FromHex();
		public static readonly UIColor ArrivalButtonTextDefault = 0x000000.FromHex();
		public static readonly UIColor ArrivalButtonTextSelected = 0xffffff.FromHex();

		public static readonly UIColor TimePickerTitleGray = 0xcdcdcd.FromHex();
		public static readonly UIColor TimePickerTitleBlue = 0x237FE9.FromHex();

		public static readonly UIColor AlertButtonBorderColor = 0xc6c6c6.FromHex();

		public static readonly UIColor BlueMarkerColor = 0x2A81E6.FromHex();

		public static readonly UIColor LightLightGray = 0xF0F0F0.FromHex();
		public static readonly UIColor Gray = 0x9E9E9E.FromHex();
		public static readonly UIColor DarkGray = 0x616161.FromHex();

		/// <summary>
		/// This works through UIAppearance proxies, which apply only to navigation bars created
		/// after the call, so it has to run before the first bar is shown.
		/// </summary>
		public static void Apply()
		{
			// Light status bar content so the text stays readable against the accent-colored bar.
			UIApplication.SharedApplication.SetStatusBarStyle(UIStatusBarStyle.LightContent, false);

			UINavigationBar.Appearance.BarTintColor = AccentColor;
			UINavigationBar.Appearance.TintColor = UIColor.White;
			UINavigationBar.Appearance.SetTitleTextAttributes(new UITextAttributes { TextColor = UIColor.White });
			// A solid background image made from the accent color is set so the empty ShadowImage
			// below takes effect, because UIKit uses a custom shadow image only when a custom
			// background image is set. Together they remove the line under the bar.
			UINavigationBar.Appearance.SetBackgroundImage(AccentColor.ToUIImage(), UIBarMetrics.Default);
			UINavigationBar.Appearance.ShadowImage = new UIImage();
		}
	}
}
