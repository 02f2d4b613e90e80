/*
 * Abstract base for MvvmCross table view controllers whose view model derives from BaseViewModel.
 * On load it sets the back button title, status bar and light style. Each time the view appears it
 * configures bar visibility and activates the view model, and it deactivates the view model when
 * the view disappears. Subclasses adjust this through the virtual bar and title properties.
 */
using Melvitix.Ios;
using CoreGraphics;
using Firebase.Analytics;
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.ViewModels;
using SytaRio.iOS.Views;
using UIKit;
using Constants = SytaRio.Core.Common.Constants;

namespace SytaRio.iOS
{
	using System;
	using MvvmCross;
	using static ALVETRA.Xamarin.iOS.UIViewControllerExtensions;

	public abstract class BaseTableView<T> : MvvmCross.Platforms.Ios.Views.MvxTableViewController
		where T : BaseViewModel
	{
		private IMvxMessenger _messengerService;

		/// <summary>
		/// If the bound view model is not a T, the cast throws. A null view model yields null,
		/// which the ?. calls tolerate.
		/// </summary>
		protected T TypedViewModel => (T) ViewModel;

		protected virtual bool IsToolbarVisible => false;
		protected virtual bool IsNavigationBarVisible => true;
		protected virtual string BackButtonTitle => "Back";

		/// <summary>
		/// The messenger is resolved from the IoC container on first access and cached after that.
		/// </summary>
		protected IMvxMessenger MessengerService => _messengerService ??= Mvx.IoCProvider.Resolve<IMvxMessenger>();

		protected BaseTableView(UITableViewStyle style = UITableViewStyle.Plain) : base(style)
		{
		}

		protected BaseTableView(IntPtr handle) : base(handle)
		{
		}

		protected BaseTableView(string nibName, Foundation.NSBundle bundle) : base(nibName, bundle)
		{
		}

		public override void ViewWillAppear(bool animated)
		{
			base.ViewWillAppear(animated);
			this.ConfigureBars(IsToolbarVisible, IsNavigationBarVisible);
			TypedViewModel?.Activate();
			
		}

		public override void ViewWillDisappear(bool animated)
		{
			base.ViewWillDisappear(animated);

			// Deactivate runs after the base disappear handling here.
			TypedViewModel?.Deactivate();
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			SetNeedsStatusBarAppearanceUpdate();
			this.SetBackButtonTitle(BackButtonTitle);
			this.SetLightUserInterfaceStyle();

		}

		public override void ViewDidAppear(bool animated)
		{
			base.ViewDidAppear(animated);
			ForcePortrait();
		}

		public override UIStatusBarStyle PreferredStatusBarStyle()
		{
			return UIStatusBarStyle.Default;
		}
	}
}
