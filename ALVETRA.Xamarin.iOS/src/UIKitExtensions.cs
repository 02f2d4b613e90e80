using System;
using System.Linq;
using CoreGraphics;
using Foundation;
using UIKit;

namespace ALVETRA.Xamarin.iOS
{
    public static class UIColorExtensions
    {
        /// <summary>
        /// The colour of a 0xRRGGBB number, opaque; for example 0x2A81E6 is red 42, green 129, blue 230.
        /// </summary>
        public static UIColor FromHex(this int hexValue)
        {
            return UIColor.FromRGB((hexValue >> 16) & 0xFF, (hexValue >> 8) & 0xFF, hexValue & 0xFF);
        }

        /// <summary>
        /// A 1x1 image filled with the colour, for bar backgrounds and shadows.
        /// </summary>
        public static UIImage ToUIImage(this UIColor color)
        {
            var rect = new CGRect(0, 0, 1, 1);
            UIGraphics.BeginImageContext(rect.Size);
            var context = UIGraphics.GetCurrentContext();
            context.SetFillColor(color.CGColor);
            context.FillRect(rect);
            var image = UIGraphics.GetImageFromCurrentImageContext();
            UIGraphics.EndImageContext();
            return image;
        }
    }

    public static class UITableViewExtensions
    {
        /// <summary>
        /// Buttons in the table's cells react at once: the table and the scroll views in it stop
        /// delaying touches.
        /// </summary>
        public static void DisableButtonTapLag(this UITableView tableView)
        {
            tableView.DelaysContentTouches = false;
            foreach (var scrollView in tableView.Subviews.OfType<UIScrollView>())
                scrollView.DelaysContentTouches = false;
        }

        /// <summary>
        /// An empty footer, so the table draws no separators below its last row.
        /// </summary>
        public static void HideFooter(this UITableView tableView)
        {
            tableView.TableFooterView = new UIView(CGRect.Empty);
        }
    }

    public static class UIPageViewControllerExtensions
    {
        /// <summary>
        /// The dots of the page controller, found among its view's subviews.
        /// </summary>
        public static UIPageControl GetPageControl(this UIPageViewController pageViewController)
        {
            return pageViewController.View.Subviews.OfType<UIPageControl>().FirstOrDefault();
        }
    }

    public static class DateTimeExtensions
    {
        /// <summary>
        /// The point in time of the date; a date of unspecified kind is taken as local.
        /// </summary>
        public static NSDate DateTimeToNSDate(this DateTime date)
        {
            if (date.Kind == DateTimeKind.Unspecified)
                date = DateTime.SpecifyKind(date, DateTimeKind.Local);
            return (NSDate)date;
        }

        /// <summary>
        /// The point in time as a local date, as a picker shows it.
        /// </summary>
        public static DateTime NSDateToDateTime(this NSDate date)
        {
            return ((DateTime)date).ToLocalTime();
        }
    }
}
