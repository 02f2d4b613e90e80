/*
 * Shows one route's number, colour, name, schedule link and a stack of its directions, and opens a
 * direction's schedule when that direction is tapped. Several properties exist only as binding
 * targets: their getters read the view model, and their setters update controls. Setting
 * RouteItems fills a stack view with buttons and labels. Each button's tag is a key into a
 * dictionary of direction items, and the tap handler uses it to pass the chosen item to
 * ShowScheduleCommand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CoreGraphics;
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Views;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using Cirrious.FluentLayouts.Touch;
using ALVETRA.Xamarin.iOS;
using MvvmCross.Converters;

namespace SytaRio.iOS.Views
{
    /// <summary>
    /// Route Info view.
    /// </summary>
    [MvxFromStoryboard]
    [Register("RouteInfoView")]
    public class RouteInfoView : BaseView<RouteInfoViewModel>
    {
        /// <summary>
        /// Binding target for the loading spinner: true starts its animation and false stops it.
        /// The getter reads the view model, not the spinner.
        /// </summary>
        public bool IsLoading
        {
            get => this.TypedViewModel.IsLoading;
            set
            {
                if (value)
                {
                    this.LoadingIndicator.StartAnimating();
                }
                else
                {
                    this.LoadingIndicator.StopAnimating();
                }
            }
        }

        public string RouteNumberLabel
        {
            get => this.TypedViewModel.RouteNumber;

            set
            {
                // Styles the whole string, from 0 to its length, as white 48-point bold, and sets
                // it as the number button's title in the normal state.
                var attributedString = new NSMutableAttributedString(value);
                attributedString.SetAttributes(
                    new UIStringAttributes { ForegroundColor = UIColor.White, Font = UIFont.SystemFontOfSize(48, UIFontWeight.Bold) },
                    new NSRange(0, value.Length));

                this.RouteNumberButton.SetAttributedTitle(new NSAttributedString(attributedString), UIControlState.Normal);
            }
        }

        public string RouteColor
        {
            get => this.TypedViewModel.RouteColor;

            set
            {
                // The value is parsed as base 16, so "FF0000" becomes 16711680 and goes to
                // FromHex. A string that is not hex, such as one starting with "#", makes Convert
                // throw, and the catch paints the button gray instead.
                try
                {
                    var routeColor = Convert.ToInt32(value, 16);
                    this.RouteNumberButton.BackgroundColor = UIColorExtensions.FromHex(routeColor);
                }
                catch
                {
                    this.RouteNumberButton.BackgroundColor = UIColor.Gray;
                }
            }
        }

        public List<RouteInfoItem> RouteItems
        {
            get => this.TypedViewModel.RouteItems;
            set
            {
                this.SetRouteItems(value);
            }
        }

        /// <summary>
        /// Maps a button's tag to the direction item it shows. Only direction items are counted, so
        /// the keys run 0, 1, 2 in the order the directions appear.
        /// </summary>
        private readonly Dictionary<int, RouteInfoItem> _routeItems = new Dictionary<int, RouteInfoItem>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle">Handle.</param>
        public RouteInfoView(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// View did laod.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            this.ScheduleLink.TintColor = Theme.AccentColor;

            var set = this.CreateBindingSet<RouteInfoView, RouteInfoViewModel>();
            // The title is set once. The other bindings are one-way, so later view-model changes
            // keep updating the controls.
            set.Bind(this).For(v => v.Title).To(vm => vm.Title).OneTime();
            set.Bind(this).For(v => v.RouteNumberLabel).To(vm => vm.RouteNumber).OneWay();
            set.Bind(this).For(v => v.RouteColor).To(vm => vm.RouteColor).OneWay();

            set.Bind(this.RouteNameLabel).For(v => v.Text).To(vm => vm.RouteName).OneWay();

            // The inverting converter hides the schedule link when CanOpenPdfSchedule is false and
            // shows it when true.
            set.Bind(this.ScheduleLink).For(v => v.Hidden).To(vm => vm.CanOpenPdfSchedule).WithConversion(ConverterHolder.InvertBooleanConverter).OneWay();
            set.Bind(this.ScheduleLink).To(vm => vm.OpenPdfScheduleCommand);

            // These two go through the RouteItems and IsLoading setters above, not straight to a
            // control.
            set.Bind(this).For(v => v.RouteItems).To(vm => vm.RouteItems).OneWay();
            set.Bind(this).For(v => v.IsLoading).To(vm => vm.IsLoading).OneWay();

            set.Apply();
        }

        /// <summary>
        /// A null list changes nothing. Otherwise the dictionary is cleared, but this method does
        /// not remove views already in SchedulesContainer, so new rows are added after any that are
        /// already there.
        /// </summary>
        private void SetRouteItems(List<RouteInfoItem> routeItems)
        {
            if (routeItems == null)
            {
                return;
            }

            this._routeItems.Clear();

            // The index counts only direction items. For the items [header, dirA, dirB], the
            // header becomes a label and the two buttons get tags 0 and 1.
            var index = 0;
            foreach (var item in routeItems)
            {
                if (item.IsDirection)
                {
                    this._routeItems.Add(index, item);

                    var button = new UIButton();

                    // Allow extra lines for long direction names.
                    button.TitleLabel.Lines = 3;
                    // The right inset of 23 keeps the title off the button's right edge. Each
                    // button is fixed at 75 points high.
                    button.TitleEdgeInsets = new UIEdgeInsets(0, 0, 0, 23);
                    button.HorizontalAlignment = UIControlContentHorizontalAlignment.Left;
                    button.SetTitleColor(Theme.AccentColor, UIControlState.Normal);
                    button.SetTitle(item.Name, UIControlState.Normal);
                    // The tag links the button back to its entry in _routeItems, where
                    // OnDirectionVariantSelected looks it up.
                    button.Tag = index;
                    button.TouchUpInside += this.OnDirectionVariantSelected;
                    button.AddConstraints(button.Height().EqualTo(75));

                    this.SchedulesContainer.AddArrangedSubview(button);

                    index++;
                }
                else
                {
                    // Items that are not directions become plain 20-point labels with no tap
                    // handling.
                    var button = new UILabel();
                    button.Font = UIFont.SystemFontOfSize(20, UIFontWeight.Medium);
                    button.Text = item.Name;
                    this.SchedulesContainer.AddArrangedSubview(button);
                }
            }
        }

        /// <summary>
        /// Reads the tapped button's tag, finds the direction in _routeItems and runs
        /// ShowScheduleCommand with it only if CanExecute allows. A sender that is not a button, or
        /// a tag with no entry, does nothing.
        /// </summary>
        private void OnDirectionVariantSelected(object sender, EventArgs e)
        {
            var button = sender as UIButton;

            if (button != null && this._routeItems.TryGetValue((int)button.Tag, out RouteInfoItem selectedDirection))
            {
                if (this.TypedViewModel.ShowScheduleCommand.CanExecute(selectedDirection))
                {
                    this.TypedViewModel.ShowScheduleCommand.Execute(selectedDirection);
                }
            }
        }

        [Outlet]
        private UIActivityIndicatorView LoadingIndicator { get; set; }

        [Outlet]
        private UILabel RouteNameLabel { get; set; }

        [Outlet]
        private UIButton RouteNumberButton { get; set; }

        [Outlet]
        private UIButton ScheduleLink { get; set; }

        [Outlet]
        private UIStackView SchedulesContainer { get; set; }

        [Outlet]
        private UIScrollView SchedulesScrollView { get; set; }

        /// <summary>
        /// Disposes each storyboard outlet and clears its reference. The null checks make a second
        /// call harmless.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (this.RouteNameLabel != null)
            {
                this.RouteNameLabel.Dispose();
                this.RouteNameLabel = null;
            }

            if (this.RouteNumberButton != null)
            {
                this.RouteNumberButton.Dispose();
                this.RouteNumberButton = null;
            }

            if (this.ScheduleLink != null)
            {
                this.ScheduleLink.Dispose();
                this.ScheduleLink = null;
            }

            if (this.SchedulesContainer != null)
            {
                this.SchedulesContainer.Dispose();
                this.SchedulesContainer = null;
            }

            if (this.LoadingIndicator != null)
            {
                this.LoadingIndicator.Dispose();
                this.LoadingIndicator = null;
            }

            if (this.SchedulesScrollView != null)
            {
                this.SchedulesScrollView.Dispose();
                this.SchedulesScrollView = null;
            }
        }
    }
}
