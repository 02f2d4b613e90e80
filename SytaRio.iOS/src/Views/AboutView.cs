/*
 * About screen. ViewDidLoad colors the root view with the theme accent and binds the version
 * label, the site button's command and the assumption label's visibility to the view model. It
 * also adds a triple tap on the version label that runs the view model's CopyInstallationInfo
 * command.
 */
using Foundation;
using UIKit;
using System;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Binding.BindingContext;
using SytaRio.Core.ViewModels;

namespace SytaRio.iOS.Views
{
    [MvxFromStoryboard]
    [Register("AboutView")]
    public class AboutView : BaseView<AboutViewModel>
    {
        public AboutView(IntPtr handle) : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            RootView.BackgroundColor = Theme.AccentColor;
            Title = "Disclaimer / About";
            
            SetupInstallationView();

            var set = this.CreateBindingSet<AboutView, AboutViewModel>();

            set.Bind(VersionLabel).To(vm => vm.ApplicationVersion);
            // A UIButton binding with no For targets its tap, so touching the button runs
            // OpenSytaRioSiteCommand.
            set.Bind(SytaRioButton).To(vm => vm.OpenSytaRioSiteCommand);

            // The assumption text shows only for the brand flagged by IsFenbedexBrand.
            set.Bind(AssumptionLabel)
               .For(r => r.Hidden)
               .To(vm => vm.IsFenbedexBrand)
               .WithConversion(ConverterHolder.InvertBooleanConverter)
               .OneWay();
		
            set.Apply();
        }

        private void SetupInstallationView()
        {
            var installationViewTap = new UITapGestureRecognizer(() =>
            {
                // Runs the command with no parameter; TypedViewModel is read at tap time, not when
                // the recognizer is made.
                TypedViewModel.CopyInstallationInfo.Execute();
            });

            installationViewTap.NumberOfTapsRequired = 3;
            
            // UILabel ignores touches by default, so without this the tap recognizer would never
            // fire.
            VersionLabel.UserInteractionEnabled = true;
            VersionLabel.AddGestureRecognizer(installationViewTap);
        }

        [Outlet]
        private UILabel AssumptionLabel { get; set; }

        [Outlet]
        private UIView RootView { get; set; }

        [Outlet]
        private UIButton SytaRioButton { get; set; }

        [Outlet]
        private UILabel VersionLabel { get; set; }

        /// <summary>
        /// Disposes and nulls each outlet that is still set.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (AssumptionLabel != null)
            {
                AssumptionLabel.Dispose();
                AssumptionLabel = null;
            }

            if (RootView != null)
            {
                RootView.Dispose();
                RootView = null;
            }

            if (SytaRioButton != null)
            {
                SytaRioButton.Dispose();
                SytaRioButton = null;
            }

            if (VersionLabel != null)
            {
                VersionLabel.Dispose();
                VersionLabel = null;
            }
        }
    }
}
