/*
 * Table cell for one search result. Once a data context arrives, bindings push the item's title
 * and accessible title into the label. They also send the whole item through SearchResultsToIcon
 * into ImageIconPath, whose setter loads the named bundle image into the icon view. The bindings
 * run one way, so the path is never read back.
 */
using System;
using System.Drawing;
using Foundation;
using Microsoft.Extensions.Logging;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.ViewModels;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS;

[Register(nameof(SearchResultsCell))]
public class SearchResultsCell : MvxTableViewCell
{
	public static readonly UINib Nib = UINib.FromName(nameof(SearchResultsCell), NSBundle.MainBundle);
	public static readonly NSString Key = new NSString(nameof(SearchResultsCell));
    public const string StringKey = nameof(SearchResultsCell);
  
    public SearchResultsCell(IntPtr handle) : base(handle)
	{
		// DelayBind holds the binding setup until the cell first gets a data context.
		this.DelayBind(Initialize);
	}
    private void Initialize()
    {
        var set = this.CreateBindingSet<SearchResultsCell, SearchResultItemViewModel>();
        
		set.Bind(Title)
           .To(vm => vm.Title)
           .OneWay();

		set.Bind(Title)
           .For(r => r.AccessibilityLabel)
           .To(vm => vm.AccessibleTitle)
           .OneWay();

        set.Bind(this)
           .For(t => t.ImageIconPath)
           .To(vm => vm)
           .WithConversion(ConverterHolder.SearchResultsToIcon)
           .OneWay();

		set.Apply();
    }

    public string ImageIconPath
    {
        // No path is stored, so reading the property always gives null.
        get { return null; }
        set
        {
            // A null path leaves the icon view's current image untouched.
            if (value == null)
                return;

            SetImageIcon(value);
        }
    }

    /// <summary>Sets corresponding image icon into the icon view.</summary>
    /// <param name="imageName">Image name.</param>
    private void SetImageIcon(string imageName)
    {
        var imageHandle = UIImage.FromBundle(imageName);

        // A missing image is only logged at trace level; the null is still assigned below, which
        // clears the icon.
        if (imageHandle == null)
        {
            MvvmCross.Mvx.IoCProvider.Resolve<Microsoft.Extensions.Logging.ILogger<SearchResultsCell>>().LogTrace($"Can't find image '{imageName}'");
        }
        
        Icon.Image = imageHandle;
    }

    [Outlet]
    private UIImageView Icon { get; set; }

    [Outlet]
    private UILabel Title { get; set; }

    private void ReleaseDesignerOutlets()
    {
        if (Icon != null)
        {
            Icon.Dispose();
            Icon = null;
        }

        if (Title != null)
        {
            Title.Dispose();
            Title = null;
        }
    }
}
