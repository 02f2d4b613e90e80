/*
 * Abstract base for MvvmCross view controllers with a BaseViewModel subclass. It applies the same
 * bar, back title and light-style setup as the table base and activates the view model on appear.
 * It also provides a logger named after the concrete subclass and a messenger that is resolved
 * lazily.
 */
using Melvitix.Ios;
using CoreGraphics;
using Firebase.Analytics;
using Microsoft.Extensions.Logging;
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

	public abstract class BaseView<T> : MvvmCross.Platforms.Ios.Views.MvxViewController
		where T : BaseViewModel
	{
		private IMvxMessenger _messengerService;

		protected T TypedViewModel => (T) ViewModel;

		/// <summary>
		/// Every constructor replaces this generic logger through InitLogger with one whose
		/// category is the runtime type, so log entries carry the subclass's name.
		/// </summary>
		protected ILogger Logger { get; private set; } = Mvx.IoCProvider.Resolve<ILogger<BaseView<T>>>();

		protected virtual bool IsToolbarVisible => false;
		protected virtual bool IsNavigationBarVisible => true;
		protected virtual string BackButtonTitle => "Back";

		protected BaseView() => InitLogger();

		protected BaseView(IntPtr ptr) : base(ptr) => InitLogger();

		protected BaseView(string nibName, Foundation.NSBundle bundle) : base(nibName, bundle) => InitLogger();

		private void InitLogger() => Logger = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType());

		protected IMvxMessenger MessengerService => _messengerService ??= Mvx.IoCProvider.Resolve<IMvxMessenger>();

		public override void ViewWillAppear(bool animated)
		{
			base.ViewWillAppear(animated);
			this.ConfigureBars(IsToolbarVisible, IsNavigationBarVisible);
			TypedViewModel?.Activate();
		}

		public override void ViewWillDisappear(bool animated)
		{
			// The view model is deactivated before the base disappear handling runs, which is the
			// reverse of the table base.
			TypedViewModel?.Deactivate();

			base.ViewWillDisappear(animated);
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
