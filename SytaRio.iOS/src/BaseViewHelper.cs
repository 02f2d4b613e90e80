/*
 * UIViewController extensions for navigation chrome: an opaque accent-coloured bar with white
 * titles, bar and toolbar visibility, the back button title, a two-line subtitle-over-title label,
 * and the light interface style on iOS 13 or later. Most of them return early when the controller
 * is null.
 */
using System;
using UIKit;

namespace SytaRio.iOS
{
	public static class BaseViewHelper
	{
		public static void ConfigureBars(this UIViewController view, bool isToolbarVisible,
			bool isNavigationBarVisible)
		{
			if (view == null) return;
			if (view.NavigationController != null)
			{
				if (view.NavigationController.NavigationBar != null)
				{
					// The same appearance is assigned to the standard and scroll-edge states, so
					// the bar looks the same when content is scrolled to the top.
					UINavigationBarAppearance appearance = new UINavigationBarAppearance();
					appearance.ConfigureWithOpaqueBackground();
					appearance.TitleTextAttributes = new UIStringAttributes()
					{
						ForegroundColor = UIColor.White
					};
					appearance.BackgroundColor = Views.Theme.AccentColor;
					view.NavigationController.NavigationBar.StandardAppearance = appearance;
					view.NavigationController.NavigationBar.ScrollEdgeAppearance = appearance;
				}
				
				// Hidden equal to visible means the state is wrong. For example, a bar that is
				// hidden (true) but wanted visible (true) triggers SetNavigationBarHidden(false);
				// in every other case no call is made.
				if (view.NavigationController.NavigationBarHidden == isNavigationBarVisible)
					view.NavigationController.SetNavigationBarHidden(!isNavigationBarVisible, false);
				if (view.NavigationController.ToolbarHidden == isToolbarVisible)
					view.NavigationController.SetToolbarHidden(!isToolbarVisible, false);
			}
		}
		public static void SetBackButtonTitle(this UIViewController view, string backButtonTitle)
		{
			if (view == null) return;
			if (view.NavigationItem != null)
			{
				// A new item is created when none exists, so the title applies to the back button
				// shown by the next pushed controller.
				if (view.NavigationItem.BackBarButtonItem == null)
					view.NavigationItem.BackBarButtonItem = new UIBarButtonItem();
				view.NavigationItem.BackBarButtonItem.Title = backButtonTitle;
			}
		}

		public static void SetTitle(this UIViewController view, string title, string subtitle)
		{
			if (title == null)
				title = string.Empty;
			if (subtitle == null)
				subtitle = string.Empty;
			var subtitleLength = subtitle.Length;
			var titleLength = string.IsNullOrEmpty(subtitle) ? title.Length : title.Length + 1;
			Foundation.NSMutableAttributedString titleString = new Foundation.NSMutableAttributedString(string.IsNullOrEmpty(subtitle) ? title : subtitle + Environment.NewLine + title);
			titleString.SetAttributes(new UIStringAttributes()
			{
				ForegroundColor = UIColor.White,
				Font = UIFont.SystemFontOfSize(13, UIFontWeight.Regular)
			}, new Foundation.NSRange(0, subtitleLength));
			titleString.SetAttributes(new UIStringAttributes()
			{
				ForegroundColor = UIColor.White,
				Font = UIFont.SystemFontOfSize(15, UIFontWeight.Regular)
			}, new Foundation.NSRange(subtitleLength, titleLength));
			// An existing label title view is reused, so repeated calls only replace its text.
			var titleLabel = view.NavigationItem.TitleView as UILabel ?? new UILabel(new CoreGraphics.CGRect(0, 0, 220, 40))
			{
				BackgroundColor = UIColor.Clear,
				Lines = 2,
				TextAlignment = UITextAlignment.Center
			};
			titleLabel.AttributedText = new Foundation.NSAttributedString(titleString);
			
			view.NavigationItem.TitleView = titleLabel;
		}
		

		public static void SetLightUserInterfaceStyle(this UIViewController view)
		{
			if (view == null) return;
			if (new Version(UIDevice.CurrentDevice.SystemVersion) >= new Version(13, 0))
			{
				view.OverrideUserInterfaceStyle = UIUserInterfaceStyle.Light;
			}
		}
	}
}
