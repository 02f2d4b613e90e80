/*
 * Builds a small info panel from the InfoWindowView nib, showing a title, a snippet and an
 * underlined, link-colored call to ride to the store.
 */
using ALVETRA.Xamarin.iOS;
using Foundation;
using ObjCRuntime;
using System;
using UIKit;

namespace SytaRio.iOS.Views
{
    [Register("InfoWindowView")]
    public partial class InfoWindowView : UIView
    {
        public InfoWindowView(IntPtr handle)
            : base(handle)
        {
        }

        public static InfoWindowView Create(string title, string snippet)
        {
            // Each call loads a fresh copy of the nib and wraps its first top-level object as the
            // managed view, so that object must be an InfoWindowView.
            InfoWindowView v = Runtime.GetNSObject<InfoWindowView>(NSBundle.MainBundle.LoadNib(nameof(InfoWindowView), null, null).ValueAt(0));
            v.TitleLabel.Text = title;
            v.SnippetLabel.Text = snippet;
            v.NavigateButton.AttributedText = new NSMutableAttributedString("Ride to this store",
                font: UIFont.SystemFontOfSize(14), foregroundColor: UIColor.Link, underlineStyle: NSUnderlineStyle.Single);
            return v;
        }
    }
}
