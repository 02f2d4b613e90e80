/*
 * Shows a route's schedule, drawn by a ScheduleCanvasView built inside the ContentView outlet.
 * Bindings from ScheduleViewModel feed the schedule, its row command, the title and subtitle, and
 * the loading spinner. The Title and Subtitle setters each redraw the navigation title from both
 * values, so an update to either refreshes the whole header.
 */
using System;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Presenters.Attributes;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS.Views
{
    [MvxFromStoryboard]
    [Register ("ScheduleView")]
    public class ScheduleView : BaseView<ScheduleViewModel>
    {
        string _subtitle;

        [Outlet]
        UIView ContentView { get; set; }

        [Outlet]
        UIActivityIndicatorView LoadingIndicator { get; set; }

        ScheduleCanvasView _scheduleCanvas;

        /// <summary>
        /// Set only by the one-way binding. The getter reads the view model; the setter just starts
        /// or stops the spinner.
        /// </summary>
        public bool IsLoading
        {
            get => TypedViewModel.IsLoading;
            set
            {
                if (value)
                    LoadingIndicator.StartAnimating();
                else
                    LoadingIndicator.StopAnimating();
            }
        }

        public override string Title
        {
            get => base.Title;
            set
            {
                base.Title = value;
				// Passes the new title with the current subtitle for BaseViewHelper to combine.
				BaseViewHelper.SetTitle(this, Title, Subtitle);
            }
        }

        public virtual string Subtitle
        {
            get => _subtitle;
            set 
            {
                _subtitle = value;
				// Mirrors Title: the stored subtitle is passed with the current title.
				BaseViewHelper.SetTitle(this, Title, Subtitle);
            }
        }

        public ScheduleView (IntPtr handle) : base (handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Needs the ContentView outlet, so it is created here, before the bindings that target
            // the canvas.
            _scheduleCanvas = new ScheduleCanvasView(ContentView);

            var bindingSet = this.CreateBindingSet<ScheduleView, ScheduleViewModel>();
            bindingSet.Bind(this).For(v => v.Subtitle).To(vm => vm.RouteDirectionName).OneWay();
            // ServiceDays becomes the title and RouteDirectionName the subtitle.
            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.ServiceDays).OneWay();
            bindingSet.Bind(_scheduleCanvas).For(v => v.Schedule).To(vm => vm.Schedule).OneWay();
            bindingSet.Bind(_scheduleCanvas).For(v => v.RowSelectedCommand).To(vm => vm.RowSelectedCommand).OneWay();

            bindingSet.Bind(this).For(v => v.IsLoading).To(vm => vm.IsLoading).OneWay();

            // No bound value reaches the view until Apply runs.
            bindingSet.Apply();

        }

        void ReleaseDesignerOutlets()
        {
            // Each outlet is disposed and nulled only if set, so a repeat call does nothing.
            if (ContentView != null)
            {
                ContentView.Dispose();
                ContentView = null;
            }

            if (LoadingIndicator != null)
            {
                LoadingIndicator.Dispose();
                LoadingIndicator = null;
            }
        }
    }
}
