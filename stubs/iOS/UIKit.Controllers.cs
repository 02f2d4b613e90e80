// Stand-in for the view controllers of UIKit (.NET for iOS): a controller loads its view when it is
// first asked for it (from its nib when it names one) and runs ViewDidLoad, then the appear and
// disappear calls as a window, a navigation controller or a presentation shows and hides it; a
// navigation controller keeps its stack, a page controller its pages, bars and items their titles
// and buttons. The host or a test taps bar items and tab bar items and swipes pages.
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
    public enum UIModalPresentationStyle
    {
        FullScreen = 0,
        PageSheet,
        FormSheet,
        CurrentContext,
        Custom,
        OverFullScreen,
        OverCurrentContext,
        Popover,
        None = -1,
        Automatic = -2,
    }

    [Flags]
    public enum UIPopoverArrowDirection : ulong
    {
        Up = 1,
        Down = 2,
        Left = 4,
        Right = 8,
        Any = Up | Down | Left | Right,
        Unknown = ulong.MaxValue,
    }

    public class UIPopoverPresentationController : NSObject
    {
        public virtual UIPopoverArrowDirection PermittedArrowDirections { get; set; } = UIPopoverArrowDirection.Any;

        public virtual UIView SourceView { get; set; }
    }

    public class UIViewController : UIResponder
    {
        private readonly List<UIViewController> _children = new();
        private UIView _view;
        private UINavigationItem _navigationItem;
        private UIPopoverPresentationController _popover;
        private string _title;

        public UIViewController()
        {
        }

        public UIViewController(IntPtr handle) : base(handle)
        {
        }

        public UIViewController(string nibName, NSBundle bundle)
        {
            NibName = nibName;
            NibBundle = bundle ?? NSBundle.MainBundle;
        }

        public string NibName { get; }

        public NSBundle NibBundle { get; }

        public UIStoryboard Storyboard { get; internal set; }

        /// <summary>The view a storyboard gives the controller, which it loads as its own.</summary>
        internal UIView StoryboardView { get; set; }

        public bool IsViewLoaded => _view is not null;

        /// <summary>Whether the controller has appeared and not disappeared since.</summary>
        public bool IsAppeared { get; private set; }

        /// <summary>The controller's view: loaded (LoadView, then ViewDidLoad) the first time it is asked for.</summary>
        public virtual UIView View
        {
            get
            {
                if (_view is null)
                {
                    LoadView();
                    _view ??= new UIView();
                    ViewDidLoad();
                }
                return _view;
            }
            set => _view = value;
        }

        public virtual string Title
        {
            get => _title;
            set
            {
                _title = value;
                NavigationItem.Title = value;
            }
        }

        public UINavigationItem NavigationItem => _navigationItem ??= new UINavigationItem();

        /// <summary>The nearest navigation controller among the controller's parents.</summary>
        public UINavigationController NavigationController
        {
            get
            {
                for (var parent = ParentViewController; parent is not null; parent = parent.ParentViewController)
                {
                    if (parent is UINavigationController navigation)
                        return navigation;
                }
                return null;
            }
        }

        public UIViewController ParentViewController { get; internal set; }

        public UIViewController PresentingViewController { get; private set; }

        public UIViewController PresentedViewController { get; private set; }

        public virtual UIModalPresentationStyle ModalPresentationStyle { get; set; } = UIModalPresentationStyle.Automatic;

        /// <summary>The popover that presents the controller, once its presentation style is a popover.</summary>
        public UIPopoverPresentationController PopoverPresentationController
            => ModalPresentationStyle == UIModalPresentationStyle.Popover ? _popover ??= new UIPopoverPresentationController() : null;

        public virtual CGSize PreferredContentSize { get; set; }

        public virtual UIUserInterfaceStyle OverrideUserInterfaceStyle { get; set; }

        public UILayoutGuide TopLayoutGuide { get; } = new UILayoutGuide();

        /// <summary>Makes the view: the storyboard's, or from the nib the controller names, with its outlets set, or else a plain view.</summary>
        public virtual void LoadView()
        {
            if (StoryboardView is not null)
                View = StoryboardView;
            else if (NibName is not null)
                UINib.FromName(NibName, NibBundle).Load(this);
        }

        public virtual void ViewDidLoad()
        {
        }

        public virtual void ViewWillAppear(bool animated)
        {
        }

        public virtual void ViewDidAppear(bool animated)
        {
        }

        public virtual void ViewWillDisappear(bool animated)
        {
        }

        public virtual void ViewDidDisappear(bool animated)
        {
        }

        public virtual UIStatusBarStyle PreferredStatusBarStyle() => UIStatusBarStyle.Default;

        public virtual void SetNeedsStatusBarAppearanceUpdate()
        {
        }

        /// <summary>Shows the controller: its view is loaded, then ViewWillAppear and ViewDidAppear run.</summary>
        internal virtual void Appear(bool animated)
        {
            if (IsAppeared)
                return;
            _ = View;
            ViewWillAppear(animated);
            IsAppeared = true;
            ViewDidAppear(animated);
        }

        /// <summary>Hides the controller: ViewWillDisappear and ViewDidDisappear run.</summary>
        internal virtual void Disappear(bool animated)
        {
            if (!IsAppeared)
                return;
            ViewWillDisappear(animated);
            IsAppeared = false;
            ViewDidDisappear(animated);
        }

        public virtual void AddChildViewController(UIViewController childController)
        {
            childController.RemoveFromParentViewController();
            _children.Add(childController);
            childController.ParentViewController = this;
        }

        public virtual void RemoveFromParentViewController()
        {
            ParentViewController?._children.Remove(this);
            ParentViewController = null;
        }

        /// <summary>Presents the controller over this one: it appears, then the completion runs.</summary>
        public virtual void PresentViewController(UIViewController viewControllerToPresent, bool animated, Action completionHandler)
        {
            PresentedViewController = viewControllerToPresent;
            viewControllerToPresent.PresentingViewController = this;
            viewControllerToPresent.Appear(animated);
            completionHandler?.Invoke();
        }

        /// <summary>Dismisses the controller this one presents, or else this one from the one presenting it.</summary>
        public virtual void DismissViewController(bool animated, Action completionHandler)
        {
            var presented = PresentedViewController;
            if (presented is not null)
            {
                presented.PresentedViewController?.DismissViewController(animated, null);
                presented.Disappear(animated);
                presented.PresentingViewController = null;
                PresentedViewController = null;
            }
            else if (PresentingViewController is not null)
            {
                PresentingViewController.DismissViewController(animated, null);
            }
            completionHandler?.Invoke();
        }
    }

    /// <summary>A stack of controllers: the top one is shown in the navigation controller's view.</summary>
    public class UINavigationController : UIViewController
    {
        private readonly List<UIViewController> _stack = new();

        public UINavigationController()
        {
        }

        public UINavigationController(UIViewController rootViewController)
        {
            Push(rootViewController);
        }

        public UINavigationController(IntPtr handle) : base(handle)
        {
        }

        public UINavigationBar NavigationBar { get; } = new UINavigationBar();

        public virtual bool NavigationBarHidden { get; set; }

        public virtual bool ToolbarHidden { get; set; } = true;

        public virtual bool HidesBarsOnSwipe { get; set; }

        public virtual bool HidesBarsOnTap { get; set; }

        public UIViewController TopViewController => _stack.LastOrDefault();

        /// <summary>The controller presented over the navigation controller, or else its top one.</summary>
        public UIViewController VisibleViewController => PresentedViewController ?? TopViewController;

        /// <summary>The stack, bottom first; setting it shows the new top controller in place of the old one.</summary>
        public virtual UIViewController[] ViewControllers
        {
            get => _stack.ToArray();
            set
            {
                var oldTop = TopViewController;
                foreach (var controller in _stack.Except(value).ToList())
                    controller.RemoveFromParentViewController();
                _stack.Clear();
                foreach (var controller in value)
                    Push(controller);
                Show(oldTop, TopViewController, false);
            }
        }

        public virtual void SetViewControllers(UIViewController[] controllers, bool animated) => ViewControllers = controllers;

        public virtual void PushViewController(UIViewController viewController, bool animated)
        {
            var oldTop = TopViewController;
            Push(viewController);
            Show(oldTop, viewController, animated);
        }

        public virtual UIViewController PopViewController(bool animated)
        {
            if (_stack.Count <= 1)
                return null;
            var popped = TopViewController;
            _stack.Remove(popped);
            popped.RemoveFromParentViewController();
            Show(popped, TopViewController, animated);
            return popped;
        }

        public virtual void SetNavigationBarHidden(bool hidden, bool animated) => NavigationBarHidden = hidden;

        public virtual void SetToolbarHidden(bool hidden, bool animated) => ToolbarHidden = hidden;

        internal override void Appear(bool animated)
        {
            base.Appear(animated);
            TopViewController?.Appear(animated);
        }

        internal override void Disappear(bool animated)
        {
            TopViewController?.Disappear(animated);
            base.Disappear(animated);
        }

        private void Push(UIViewController viewController)
        {
            AddChildViewController(viewController);
            _stack.Add(viewController);
        }

        /// <summary>Puts the new top controller's view in place of the old one's; while shown, the old one disappears and the new one appears.</summary>
        private void Show(UIViewController oldTop, UIViewController newTop, bool animated)
        {
            if (oldTop == newTop)
                return;
            if (IsAppeared)
                oldTop?.Disappear(animated);
            oldTop?.View.RemoveFromSuperview();
            if (newTop is null)
                return;
            View.AddSubview(newTop.View);
            if (IsAppeared)
                newTop.Appear(animated);
        }
    }

    public class UINavigationItem : NSObject
    {
        public virtual string Title { get; set; }

        public virtual UIView TitleView { get; set; }

        public virtual UIBarButtonItem LeftBarButtonItem { get; set; }

        public virtual UIBarButtonItem RightBarButtonItem
        {
            get => RightBarButtonItems?.FirstOrDefault();
            set => RightBarButtonItems = value is null ? null : new[] { value };
        }

        /// <summary>The right bar items, the first one rightmost.</summary>
        public virtual UIBarButtonItem[] RightBarButtonItems { get; set; }

        public virtual UIBarButtonItem BackBarButtonItem { get; set; }

        public virtual bool HidesBackButton { get; set; }

        public virtual void SetHidesBackButton(bool hides, bool animated) => HidesBackButton = hides;

        public virtual void SetRightBarButtonItems(UIBarButtonItem[] items, bool animated) => RightBarButtonItems = items;
    }

    public class UIBarAppearance : NSObject
    {
        public virtual UIColor BackgroundColor { get; set; }

        public virtual UIColor ShadowColor { get; set; }

        public virtual UIImage ShadowImage { get; set; }

        public virtual void ConfigureWithOpaqueBackground()
        {
            BackgroundColor = UIColor.SystemBackground;
            ShadowColor = UIColor.FromWhiteAlpha(0, 0.3f);
        }
    }

    public class UINavigationBarAppearance : UIBarAppearance
    {
        public virtual UIStringAttributes TitleTextAttributes { get; set; }
    }

    /// <summary>A navigation bar; a new one takes the look set on UINavigationBar.Appearance.</summary>
    public class UINavigationBar : UIView
    {
        public UINavigationBar()
        {
            BarTintColor = Appearance.BarTintColor;
            TintColor = Appearance.TintColor;
            ShadowImage = Appearance.ShadowImage;
        }

        public static AppearanceProxy Appearance { get; } = new AppearanceProxy();

        public virtual UINavigationBarAppearance StandardAppearance { get; set; } = new UINavigationBarAppearance();

        public virtual UINavigationBarAppearance CompactAppearance { get; set; }

        public virtual UINavigationBarAppearance ScrollEdgeAppearance { get; set; }

        public virtual UIColor BarTintColor { get; set; }

        public virtual UIImage ShadowImage { get; set; }

        /// <summary>The look every navigation bar made afterwards takes.</summary>
        public class AppearanceProxy
        {
            private readonly Dictionary<UIBarMetrics, UIImage> _backgroundImages = new();

            public UIColor BarTintColor { get; set; }

            public UIColor TintColor { get; set; }

            public UIImage ShadowImage { get; set; }

            public UITextAttributes TitleTextAttributes { get; private set; }

            public void SetTitleTextAttributes(UITextAttributes attributes) => TitleTextAttributes = attributes;

            public void SetBackgroundImage(UIImage backgroundImage, UIBarMetrics barMetrics) => _backgroundImages[barMetrics] = backgroundImage;
        }
    }

    public enum UIBarButtonSystemItem
    {
        Done,
        Cancel,
        Edit,
        Save,
        Add,
        FlexibleSpace,
        FixedSpace,
        Compose,
        Reply,
        Action,
        Organize,
        Bookmarks,
        Search,
        Refresh,
        Stop,
        Camera,
        Trash,
        Play,
        Pause,
        Rewind,
        FastForward,
        Undo,
        Redo,
        Close = 24,
    }

    public enum UIBarButtonItemStyle
    {
        Plain,
        Bordered,
        Done,
    }

    public class UIBarItem : NSObject
    {
        public virtual string Title { get; set; }

        public virtual UIImage Image { get; set; }

        public virtual bool Enabled { get; set; } = true;

        public virtual nint Tag { get; set; }

        public virtual string AccessibilityLabel { get; set; }
    }

    /// <summary>A bar button: raises Clicked when the host or a test taps it (Tap).</summary>
    public class UIBarButtonItem : UIBarItem
    {
        public UIBarButtonItem()
        {
        }

        public UIBarButtonItem(UIBarButtonSystemItem systemItem)
        {
            SystemItem = systemItem;
        }

        public UIBarButtonItem(UIBarButtonSystemItem systemItem, EventHandler handler) : this(systemItem)
        {
            Clicked += handler;
        }

        public UIBarButtonItem(UIImage image, UIBarButtonItemStyle style, EventHandler handler)
        {
            Image = image;
            Style = style;
            Clicked += handler;
        }

        public UIBarButtonItem(string title, UIBarButtonItemStyle style, EventHandler handler)
        {
            Title = title;
            Style = style;
            Clicked += handler;
        }

        public UIBarButtonItem(UIView customView)
        {
            CustomView = customView;
        }

        public event EventHandler Clicked;

        public UIBarButtonSystemItem? SystemItem { get; }

        public virtual UIBarButtonItemStyle Style { get; set; }

        public virtual UIColor TintColor { get; set; }

        public virtual UIView CustomView { get; set; }

        /// <summary>Done by the host or a test: the item is tapped; a disabled one does nothing.</summary>
        public void Tap()
        {
            if (Enabled)
                Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class UITabBarItem : UIBarItem
    {
        public UITabBarItem()
        {
        }

        public UITabBarItem(string title, UIImage image, nint tag)
        {
            Title = title;
            Image = image;
            Tag = tag;
        }

        public virtual string BadgeValue { get; set; }
    }

    public class UITabBarItemEventArgs : EventArgs
    {
        public UITabBarItemEventArgs(UITabBarItem item)
        {
            Item = item;
        }

        public UITabBarItem Item { get; }
    }

    /// <summary>A tab bar: keeps its items and the selected one; the host or a test taps an item (TapItem).</summary>
    public class UITabBar : UIView
    {
        public UITabBar()
        {
        }

        public UITabBar(IntPtr handle) : base(handle)
        {
        }

        public event EventHandler<UITabBarItemEventArgs> ItemSelected;

        public virtual UITabBarItem[] Items { get; set; } = Array.Empty<UITabBarItem>();

        public virtual UITabBarItem SelectedItem { get; set; }

        /// <summary>Done by the host or a test: the item is tapped, becomes the selected one and ItemSelected is raised.</summary>
        public void TapItem(UITabBarItem item)
        {
            if (!item.Enabled)
                return;
            SelectedItem = item;
            ItemSelected?.Invoke(this, new UITabBarItemEventArgs(item));
        }
    }

    public enum UIPageViewControllerTransitionStyle
    {
        PageCurl,
        Scroll,
    }

    public enum UIPageViewControllerNavigationOrientation
    {
        Horizontal,
        Vertical,
    }

    public enum UIPageViewControllerNavigationDirection
    {
        Forward,
        Reverse,
    }

    public delegate void UICompletionHandler(bool finished);

    /// <summary>The pages' controllers around a page, and how many pages there are.</summary>
    public class UIPageViewControllerDataSource : NSObject
    {
        public virtual UIViewController GetPreviousViewController(UIPageViewController pageViewController, UIViewController referenceViewController) => null;

        public virtual UIViewController GetNextViewController(UIPageViewController pageViewController, UIViewController referenceViewController) => null;

        public virtual nint GetPresentationCount(UIPageViewController pageViewController) => 0;

        public virtual nint GetPresentationIndex(UIPageViewController pageViewController) => 0;
    }

    /// <summary>Shows one page's controller at a time; the host or a test swipes to the next or previous page (Swipe).</summary>
    public class UIPageViewController : UIViewController
    {
        private UIViewController[] _pages = Array.Empty<UIViewController>();

        public UIPageViewController(UIPageViewControllerTransitionStyle style, UIPageViewControllerNavigationOrientation navigationOrientation)
        {
            TransitionStyle = style;
            NavigationOrientation = navigationOrientation;
        }

        public UIPageViewControllerTransitionStyle TransitionStyle { get; }

        public UIPageViewControllerNavigationOrientation NavigationOrientation { get; }

        public virtual UIPageViewControllerDataSource DataSource { get; set; }

        public UIViewController[] ViewControllers => _pages;

        public UIPageControl PageControl { get; } = new UIPageControl();

        /// <summary>The pages' view, with the page control in it.</summary>
        public override void LoadView()
        {
            View = new UIView();
            View.AddSubview(PageControl);
        }

        public virtual void SetViewControllers(UIViewController[] viewControllers, UIPageViewControllerNavigationDirection direction, bool animated, UICompletionHandler completionHandler)
        {
            foreach (var page in _pages)
            {
                if (IsAppeared)
                    page.Disappear(animated);
                page.View.RemoveFromSuperview();
                page.RemoveFromParentViewController();
            }
            _pages = viewControllers ?? Array.Empty<UIViewController>();
            foreach (var page in _pages)
            {
                AddChildViewController(page);
                View.AddSubview(page.View);
                if (IsAppeared)
                    page.Appear(animated);
            }
            if (DataSource is not null)
            {
                PageControl.Pages = DataSource.GetPresentationCount(this);
                PageControl.CurrentPage = DataSource.GetPresentationIndex(this);
            }
            completionHandler?.Invoke(true);
        }

        /// <summary>Done by the host or a test: a swipe to the page the data source gives next to the current one; false when it gives none.</summary>
        public bool Swipe(UIPageViewControllerNavigationDirection direction)
        {
            var current = _pages.FirstOrDefault();
            if (current is null || DataSource is null)
                return false;
            var page = direction == UIPageViewControllerNavigationDirection.Forward
                ? DataSource.GetNextViewController(this, current)
                : DataSource.GetPreviousViewController(this, current);
            if (page is null)
                return false;
            var index = PageControl.CurrentPage + (direction == UIPageViewControllerNavigationDirection.Forward ? 1 : -1);
            SetViewControllers(new[] { page }, direction, true, null);
            PageControl.CurrentPage = index;
            return true;
        }

        internal override void Appear(bool animated)
        {
            base.Appear(animated);
            foreach (var page in _pages)
                page.Appear(animated);
        }

        internal override void Disappear(bool animated)
        {
            foreach (var page in _pages)
                page.Disappear(animated);
            base.Disappear(animated);
        }
    }
}
