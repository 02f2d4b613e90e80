// Stand-in for MvvmCross.Platforms.Ios.Presenters(.Attributes): the presenter makes the view of a
// view model and shows it by its presentation attribute, through UIKit: a root view becomes the
// window's root (in the master navigation controller when wrapped), a child is pushed on the top
// navigation stack, a modal or popover is presented over the top controller (in a navigation
// controller of its own when wrapped). A view with no attribute is the root while there is none,
// else a child. Closing dismisses the modal or pops the child of the view model. Other hints go to
// the handlers added for their type.
using System.Reflection;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using UIKit;

namespace MvvmCross.Platforms.Ios.Presenters.Attributes
{
    public class MvxRootPresentationAttribute : MvxBasePresentationAttribute
    {
        public bool WrapInNavigationController { get; set; }

        public bool Animated { get; set; }
    }

    public class MvxChildPresentationAttribute : MvxBasePresentationAttribute
    {
        public bool Animated { get; set; } = true;
    }

    public class MvxModalPresentationAttribute : MvxBasePresentationAttribute
    {
        public bool WrapInNavigationController { get; set; }

        public UIModalPresentationStyle ModalPresentationStyle { get; set; } = UIModalPresentationStyle.FullScreen;

        public bool Animated { get; set; } = true;
    }

    public class MvxPopoverPresentationAttribute : MvxBasePresentationAttribute
    {
        public bool WrapInNavigationController { get; set; }

        public bool Animated { get; set; } = true;
    }
}

namespace MvvmCross.Platforms.Ios.Presenters
{
    public interface IMvxIosViewPresenter : IMvxViewPresenter
    {
    }

    /// <summary>The view a popover points at, set by the view that asks for the popover.</summary>
    public interface IMvxPopoverPresentationSourceProvider
    {
        UIView SourceView { get; set; }
    }

    public class MvxPopoverPresentationSourceProvider : IMvxPopoverPresentationSourceProvider
    {
        public UIView SourceView { get; set; }
    }

    public class MvxIosViewPresenter : IMvxIosViewPresenter, IMvxCanCreateIosView
    {
        private readonly Dictionary<Type, Func<MvxPresentationHint, Task<bool>>> _hintHandlers = new();

        public MvxIosViewPresenter(IUIApplicationDelegate applicationDelegate, UIWindow window)
        {
            ApplicationDelegate = applicationDelegate;
            Window = window;
        }

        protected IUIApplicationDelegate ApplicationDelegate { get; }

        protected UIWindow Window { get; }

        public UINavigationController MasterNavigationController { get; protected set; }

        /// <summary>The modals and popovers shown, the top one last.</summary>
        public List<UIViewController> ModalViewControllers { get; } = new();

        /// <summary>The controller new modals are presented over.</summary>
        protected UIViewController TopViewController => ModalViewControllers.LastOrDefault() ?? (UIViewController)MasterNavigationController ?? Window.RootViewController;

        public void AddPresentationHintHandler<THint>(Func<THint, Task<bool>> action) where THint : MvxPresentationHint
            => _hintHandlers[typeof(THint)] = hint => action((THint)hint);

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            var action = GetPresentationAttributeAction(request, out var attribute);
            return action.ShowAction(attribute.ViewType, attribute, request);
        }

        public virtual async Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is MvxClosePresentationHint close)
                return await Close(close.ViewModelToClose);
            for (var type = hint.GetType(); type != null; type = type.BaseType)
            {
                if (_hintHandlers.TryGetValue(type, out var handler))
                    return await handler(hint);
            }
            return false;
        }

        /// <summary>The view's presentation attribute, or the default: root while nothing is shown, else child.</summary>
        public virtual MvxBasePresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            var viewType = Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewType(request.ViewModelType);
            var attribute = viewType.GetCustomAttributes<MvxBasePresentationAttribute>(true).FirstOrDefault()
                ?? (MasterNavigationController == null
                    ? new MvxRootPresentationAttribute { WrapInNavigationController = true }
                    : new MvxChildPresentationAttribute());
            attribute.ViewType ??= viewType;
            attribute.ViewModelType ??= request.ViewModelType;
            return attribute;
        }

        public virtual MvxPresentationAttributeAction GetPresentationAttributeAction(MvxViewModelRequest request, out MvxBasePresentationAttribute attribute)
        {
            attribute = GetPresentationAttribute(request);
            UIViewController Create(MvxViewModelRequest r) => (UIViewController)this.CreateViewControllerFor(r);
            return attribute switch
            {
                MvxRootPresentationAttribute => new MvxPresentationAttributeAction
                {
                    ShowAction = (viewType, a, r) => ShowRootViewController(Create(r), (MvxRootPresentationAttribute)a, r),
                },
                MvxModalPresentationAttribute => new MvxPresentationAttributeAction
                {
                    ShowAction = (viewType, a, r) => ShowModalViewController(Create(r), (MvxModalPresentationAttribute)a, r),
                },
                MvxPopoverPresentationAttribute => new MvxPresentationAttributeAction
                {
                    ShowAction = (viewType, a, r) => ShowPopoverViewController(Create(r), (MvxPopoverPresentationAttribute)a, r),
                },
                _ => new MvxPresentationAttributeAction
                {
                    ShowAction = (viewType, a, r) => ShowChildViewController(Create(r), a as MvxChildPresentationAttribute ?? new MvxChildPresentationAttribute(), r),
                },
            };
        }

        protected virtual Task<bool> ShowRootViewController(UIViewController viewController, MvxRootPresentationAttribute attribute, MvxViewModelRequest request)
        {
            foreach (var modal in ModalViewControllers.ToList())
                CloseModalViewController(modal, null);
            MasterNavigationController = attribute.WrapInNavigationController ? new UINavigationController(viewController) : null;
            Window.RootViewController = MasterNavigationController ?? viewController;
            return Task.FromResult(true);
        }

        /// <summary>Pushes the view on the navigation stack of the top modal, else the master one; with neither, it becomes the root.</summary>
        protected virtual Task<bool> ShowChildViewController(UIViewController viewController, MvxChildPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var navigation = ModalViewControllers.LastOrDefault() as UINavigationController ?? MasterNavigationController;
            if (navigation == null)
                return ShowRootViewController(viewController, new MvxRootPresentationAttribute { WrapInNavigationController = true }, request);
            navigation.PushViewController(viewController, attribute.Animated);
            return Task.FromResult(true);
        }

        public virtual Task<bool> ShowModalViewController(UIViewController viewController, MvxModalPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var presented = attribute.WrapInNavigationController ? new UINavigationController(viewController) : viewController;
            presented.ModalPresentationStyle = attribute.ModalPresentationStyle;
            Present(presented, attribute.Animated);
            return Task.FromResult(true);
        }

        /// <summary>Presents the view as a popover that points at the view the popover source provider names.</summary>
        public virtual Task<bool> ShowPopoverViewController(UIViewController viewController, MvxPopoverPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var presented = attribute.WrapInNavigationController ? new UINavigationController(viewController) : viewController;
            presented.ModalPresentationStyle = UIModalPresentationStyle.Popover;
            if (Mvx.IoCProvider.TryResolve<IMvxPopoverPresentationSourceProvider>(out var source))
                presented.PopoverPresentationController.SourceView = source.SourceView;
            Present(presented, attribute.Animated);
            return Task.FromResult(true);
        }

        private void Present(UIViewController presented, bool animated)
        {
            TopViewController.PresentViewController(presented, animated, null);
            ModalViewControllers.Add(presented);
        }

        /// <summary>Dismisses the modal; the view models of its views are destroyed.</summary>
        public virtual Task<bool> CloseModalViewController(UIViewController viewController, MvxModalPresentationAttribute attribute)
        {
            viewController.DismissViewController(attribute?.Animated ?? true, null);
            ModalViewControllers.Remove(viewController);
            foreach (var view in ViewsOf(viewController))
                view.ViewModel?.ViewDestroy(true);
            return Task.FromResult(true);
        }

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            foreach (var modal in Enumerable.Reverse(ModalViewControllers).ToList())
            {
                var views = ViewsOf(modal).ToList();
                var index = views.FindIndex(v => v.ViewModel == viewModel);
                if (index == 0)
                    return CloseModalViewController(modal, null);
                if (index > 0)
                    return Task.FromResult(Remove((UINavigationController)modal, (UIViewController)views[index], viewModel));
            }

            var view = MasterNavigationController?.ViewControllers.OfType<IMvxIosView>().LastOrDefault(v => v.ViewModel == viewModel);
            return Task.FromResult(view != null && Remove(MasterNavigationController, (UIViewController)view, viewModel));
        }

        /// <summary>Takes the view out of the navigation stack (popping it when it is on top) and destroys its view model.</summary>
        private static bool Remove(UINavigationController navigation, UIViewController view, IMvxViewModel viewModel)
        {
            if (navigation.TopViewController == view)
                navigation.PopViewController(true);
            else
                navigation.ViewControllers = navigation.ViewControllers.Where(c => c != view).ToArray();
            viewModel.ViewDestroy(true);
            return true;
        }

        /// <summary>The views a shown controller holds: itself, or the stack of a navigation controller, bottom first.</summary>
        private static IEnumerable<IMvxIosView> ViewsOf(UIViewController controller)
            => (controller is UINavigationController navigation ? navigation.ViewControllers : new[] { controller }).OfType<IMvxIosView>();
    }
}
