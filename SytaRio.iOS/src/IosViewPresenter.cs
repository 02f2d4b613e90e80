/*
 * MvvmCross presenter that uses a master navigation controller once one exists and falls back to
 * the base presenter before that. Show reads the noAnimation and clearBackStack presentation
 * values and routes popovers to the popover path. It wraps the first modal, and the first picker,
 * in a form-sheet navigation controller; other requests are pushed, optionally resetting the
 * stack. Close dismisses the top modal when it hosts the closing child view model, and two hint
 * handlers trim the back stack or pop to the root.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross;
using MvvmCross.Platforms.Ios.Presenters;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using UIKit;
using SytaRio.Core.Entities;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels;
using SytaRio.iOS.Views.Generic;

namespace SytaRio.iOS
{
	public class IosViewPresenter : MvxIosViewPresenter
	{
		public IosViewPresenter(IUIApplicationDelegate applicationDelegate, UIWindow window) : base(applicationDelegate, window)
		{
			AddPresentationHintHandler<RemoveViewModelFromBackStackHint>(HandleRemoveViewModelFromBackStack);
			AddPresentationHintHandler<MvxPopToRootPresentationHint>(HandlePopToRootPresentationHint);
		}
		
		public async override Task<bool> Show(MvxViewModelRequest request)
		{
			if (MasterNavigationController == null)
			{
				return await base.Show(request);
			}

			IDictionary<string, string> hints = request.PresentationValues;
			// Only the presence of each key matters and its value is ignored; null presentation
			// values mean neither flag is set.
			var noAnimation = hints?.ContainsKey("noAnimation") ?? false;
			var clearBackStack = hints?.ContainsKey("clearBackStack") ?? false;

			var viewController = this.CreateViewControllerFor(request) as UIViewController;

			MvxBasePresentationAttribute attribute = this.GetPresentationAttribute(request);

			if (attribute is MvxPopoverPresentationAttribute popupAttribute)
				return await ShowPopoverViewController(viewController, popupAttribute, request);

			if (attribute is MvxModalPresentationAttribute mvxModalPresentationAttribute)
			{
				// When no modal is showing, the request's attribute is replaced by a
				// navigation-wrapped form sheet. Later modals go through the registered action,
				// with only Animated overridden.
				if (ModalViewControllers.Count <= 0)
					return await ShowModalViewController(viewController,
						new MvxModalPresentationAttribute()
						{
							ModalPresentationStyle = global::UIKit.UIModalPresentationStyle.FormSheet,
							WrapInNavigationController = true,
							Animated = !noAnimation
						}, request);
				mvxModalPresentationAttribute.Animated = !noAnimation;
				MvxBasePresentationAttribute presentationAttribute;
				return await GetPresentationAttributeAction(request, out presentationAttribute)
					.ShowAction(presentationAttribute.ViewType, mvxModalPresentationAttribute, request);
			}

			if (attribute is MvxChildPresentationAttribute childAttribute)
			{
				// Only PickerView children get this handling; other child requests fall through to
				// the push logic below.
				if (viewController is PickerView)
				{
					if (ModalViewControllers.Count <= 0)
					{
						return await ShowModalViewController(viewController,
							new MvxModalPresentationAttribute()
							{
								ModalPresentationStyle = global::UIKit.UIModalPresentationStyle.FormSheet,
								WrapInNavigationController = true,
								Animated = !noAnimation
							}, request);
					}
					else
					{
						childAttribute.Animated = !noAnimation;
						MvxBasePresentationAttribute attributions;
						return await GetPresentationAttributeAction(request, out attributions)
							.ShowAction(attributions.ViewType, childAttribute, request);
					}
				}
			}

			if (clearBackStack)
			{
				if (MasterNavigationController.VisibleViewController != null)
				{
					// The visible controller is dismissed without animation before the new
					// controller is pushed.
					MasterNavigationController.VisibleViewController.DismissViewController(false, null);
				}

				MasterNavigationController.PushViewController(viewController, !noAnimation);

				if (clearBackStack)
				{
					// This is it all done in one animation
					viewController.NavigationItem.HidesBackButton = true;
					MasterNavigationController.ViewControllers = new UIViewController[] {viewController};
				}

				return true;
			}
			else
			{
				MasterNavigationController.PushViewController(viewController, !noAnimation);
			}

			return true;
		}

		public async override Task<bool> Close(IMvxViewModel viewModel)
		{
			var request = new MvxViewModelInstanceRequest(viewModel);
			var attribute = GetPresentationAttribute(request);
			if (attribute is MvxChildPresentationAttribute)
			{
				// Only the last modal is checked, and only when its first controller's view model
				// is the one being closed; otherwise the base presenter closes it.
				var navigation = ModalViewControllers.LastOrDefault() as UINavigationController;
				var view = (navigation?.ViewControllers.FirstOrDefault()) as IMvxIosView;
				if (view != null && view.ViewModel == viewModel)
					return await CloseModalViewController(navigation,
						new MvxModalPresentationAttribute());
			}

			return await base.Close(viewModel);
		}

		private async Task<bool> HandleRemoveViewModelFromBackStack(RemoveViewModelFromBackStackHint hint)
		{
			await this.Show(MvxViewModelRequest.GetDefaultRequest(hint.ViewModelType));

			if (MasterNavigationController != null)
			{
				var viewControllerList = MasterNavigationController.ViewControllers.ToList();
				// index is the position of the newly shown controller. For example, 6 controllers
				// with RemoveBackStackCount 2 give index 5 > 2, so entries 3 and 4 are removed and
				// 4 remain. When index is not greater than the count, nothing is removed.
				var index = viewControllerList.Count - 1;
				if (index > hint.RemoveBackStackCount)
				{
					viewControllerList.RemoveRange(index - hint.RemoveBackStackCount, hint.RemoveBackStackCount);
					MasterNavigationController.ViewControllers = viewControllerList.ToArray();
				}
			}

			return true;
		}

		private Task<bool> HandlePopToRootPresentationHint(MvxPopToRootPresentationHint hint)
		{
			if (MasterNavigationController != null)
			{
				var rootViewController = MasterNavigationController.ViewControllers.FirstOrDefault();
				if (rootViewController != null)
				{
					// Resets the stack to its first controller without animation and reports
					// success even when nothing changed.
					MasterNavigationController.ViewControllers = new UIViewController[] {rootViewController};
				}
			}

			return Task.FromResult(true);
		}
	}
}
