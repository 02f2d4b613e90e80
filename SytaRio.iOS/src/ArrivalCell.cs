/*
 * Draws a nearby route as a styled button that does not respond to touch, with its title and
 * colours bound to a RouteInfoItemViewModel. The bound background colour is kept in a field, so
 * the highlight and selection states can dim it and later restore it.
 */
using System;
using CoreGraphics;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using SytaRio.Core.ViewModels.Items;
using UIKit;

namespace SytaRio.iOS
{
	[Register("ArrivalCell")]
	public partial class ArrivalCell : MvxTableViewCell
	{
		public static readonly NSString Key = new NSString("ArrivalCell");
		public const string StringKey = "ArrivalCell";

		public static readonly UINib Nib = UINib.FromName("ArrivalCell", NSBundle.MainBundle);
		/// <summary>
		/// Stores the colour last set through ButtonBackgroundColor. Highlight and selection build
		/// their dimmed colour from it and put it back when the state clears.
		/// </summary>
		private UIColor _backgroundColor;

		public static ArrivalCell Create()
		{
			// Casts the nib's first top-level object, so the nib's root object must be an
			// ArrivalCell.
			return (ArrivalCell)Nib.Instantiate(null, null)[0];
		}

		public ArrivalCell(IntPtr ptr) : base(ptr)
		{
			this.DelayBind(Initialize);
		}

		void Initialize()
		{
			var set = this.CreateBindingSet<ArrivalCell, RouteInfoItemViewModel>();

			set.Bind(this).For(t => t.Text).To(vm => vm.Name);
			set.Bind(this).For(t => t.AccessibilityLabel).To(vm => vm.Name)
				.WithConversion(ConverterHolder.StringFormat, "Nearby route {0}");
			// Binds to Self, so the converter receives the whole item rather than a single
			// property.
			set.Bind(this).For(t => t.ButtonBackgroundColor).To(vm => vm.Self)
				.WithConversion(ConverterHolder.RouteSelectedToBackgroundConverter).OneWay();
			set.Bind(this).For(t => t.ButtonTextColor).To(vm => vm.IsItemSelected)
				.WithConversion(ConverterHolder.RouteSelectedToForegroundColorConverter).OneWay();
				
			set.Apply();
		}

		public String Text
		{
			get { return Button.Title(UIControlState.Normal); }
			set { Button.SetTitle(value ?? string.Empty, UIControlState.Normal); }
		}

		public UIColor ButtonTextColor
		{
			get { return Button.TitleColor(UIControlState.Normal); }
			set { Button.SetTitleColor(value, UIControlState.Normal); }
		}

		public UIColor ButtonBackgroundColor
		{
			get { return Button.BackgroundColor; }
			set
			{
				_backgroundColor = value;
				Button.BackgroundColor = value;
			}
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			SelectionStyle = UITableViewCellSelectionStyle.None;
			// With button interaction disabled, touches reach the table cell, and the row's own
			// highlight and selection handle taps.
			Button.UserInteractionEnabled = false;
			
			BackgroundView = new UIView();
			BackgroundColor = UIColor.Clear;

			Button.TitleEdgeInsets = new UIEdgeInsets(6,6,6,6);
			Button.TitleLabel.MinimumFontSize = 6;
			Button.TitleLabel.Lines = 3;
			Button.TitleLabel.TextAlignment = UITextAlignment.Center;
			Button.TitleLabel.AdjustsFontSizeToFitWidth = true;
			Button.Layer.ShadowColor = UIColor.Black.CGColor;
			Button.Layer.ShadowOffset = new CGSize(0, 0);
			Button.Layer.ShadowOpacity = 0.5f;
		}

		public override void SetHighlighted(bool highlighted, bool animated)
		{
			base.SetHighlighted(highlighted, animated);

			// While highlighted, the stored colour is applied at 0.8 alpha, for example opaque
			// blue becomes blue at 0.8. On release, the stored colour returns, with a 0.2-second
			// ease when animated.
			Action action = () =>
			{
				if (highlighted)
					Button.BackgroundColor = _backgroundColor.ColorWithAlpha(0.8f);
				else
					Button.BackgroundColor = _backgroundColor;
			};

			if (animated)
				UIView.Animate(0.2, 0, UIViewAnimationOptions.CurveEaseInOut, action, null);
			else
				action();
		}

		/// <summary>
		/// Uses the same dimming as SetHighlighted, so a selected row keeps the 0.8-alpha colour
		/// until it is deselected.
		/// </summary>
		public override void SetSelected(bool selected, bool animated)
        {
            base.SetSelected(selected, animated);
            Action action = () =>
            {
	            if (selected)
		            Button.BackgroundColor = _backgroundColor.ColorWithAlpha(0.8f);
	            else
		            Button.BackgroundColor = _backgroundColor;
            };

            if (animated)
	            UIView.Animate(0.2, 0, UIViewAnimationOptions.CurveEaseInOut, action, null);
            else
	            action();
        }
	}
}
