// Stand-in for MvvmCross.Platforms.Ios.Views: view controllers that are the views of view models,
// with the binding context their binding sets bind against (its data context is the view model),
// the view model's lifecycle run from the controller's; a view is made from the storyboard its
// MvxFromStoryboard attribute names, else by its own constructor; the views container finds each
// view's view model by MvxViewFor, by its generic view interface, or by name (XView shows XViewModel).
using System.Reflection;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using UIKit;

namespace MvvmCross.Platforms.Ios.Views
{
    public interface IMvxIosView : IMvxView, IMvxBindingContextOwner
    {
        MvxViewModelRequest Request { get; set; }
    }

    /// <summary>The view is the controller of that identifier (its class name) in the storyboard of that name (else its class name).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxFromStoryboardAttribute : Attribute
    {
        public MvxFromStoryboardAttribute(string storyboardName = null)
        {
            StoryboardName = storyboardName;
        }

        public string StoryboardName { get; }
    }

    /// <summary>A view controller that is the view of a view model.</summary>
    public class MvxViewController : UIViewController, IMvxIosView
    {
        public MvxViewController()
        {
        }

        public MvxViewController(IntPtr handle) : base(handle)
        {
        }

        public MvxViewController(string nibName, NSBundle bundle) : base(nibName, bundle)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();

        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }

        public IMvxViewModel ViewModel { get => DataContext as IMvxViewModel; set => DataContext = value; }

        public MvxViewModelRequest Request { get; set; }

        public override void ViewDidLoad() { base.ViewDidLoad(); ViewModel?.ViewCreated(); }

        public override void ViewWillAppear(bool animated) { base.ViewWillAppear(animated); ViewModel?.ViewAppearing(); }

        public override void ViewDidAppear(bool animated) { base.ViewDidAppear(animated); ViewModel?.ViewAppeared(); }

        public override void ViewWillDisappear(bool animated) { base.ViewWillDisappear(animated); ViewModel?.ViewDisappearing(); }

        public override void ViewDidDisappear(bool animated) { base.ViewDidDisappear(animated); ViewModel?.ViewDisappeared(); }
    }

    /// <summary>A table view controller that is the view of a view model, as MvxViewController.</summary>
    public class MvxTableViewController : UITableViewController, IMvxIosView
    {
        public MvxTableViewController(UITableViewStyle style = UITableViewStyle.Plain) : base(style)
        {
        }

        public MvxTableViewController(IntPtr handle) : base(handle)
        {
        }

        public MvxTableViewController(string nibName, NSBundle bundle) : base(nibName, bundle)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();

        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }

        public IMvxViewModel ViewModel { get => DataContext as IMvxViewModel; set => DataContext = value; }

        public MvxViewModelRequest Request { get; set; }

        public override void ViewDidLoad() { base.ViewDidLoad(); ViewModel?.ViewCreated(); }

        public override void ViewWillAppear(bool animated) { base.ViewWillAppear(animated); ViewModel?.ViewAppearing(); }

        public override void ViewDidAppear(bool animated) { base.ViewDidAppear(animated); ViewModel?.ViewAppeared(); }

        public override void ViewWillDisappear(bool animated) { base.ViewWillDisappear(animated); ViewModel?.ViewDisappearing(); }

        public override void ViewDidDisappear(bool animated) { base.ViewDidDisappear(animated); ViewModel?.ViewDisappeared(); }
    }

    /// <summary>Something that makes the views of view models: the presenter.</summary>
    public interface IMvxCanCreateIosView
    {
    }

    public static class MvxCanCreateIosViewExtensions
    {
        /// <summary>
        /// The view of the request's view model, with the view model set (the request's instance, or a
        /// new one made and prepared as navigation does).
        /// </summary>
        public static IMvxIosView CreateViewControllerFor(this IMvxCanCreateIosView creator, MvxViewModelRequest request)
        {
            var viewModel = (request as MvxViewModelInstanceRequest)?.ViewModelInstance ?? LoadViewModel(request);
            var viewType = Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewType(viewModel.GetType());
            var view = CreateView(viewType);
            view.Request = request;
            view.ViewModel = viewModel;
            return view;
        }

        private static IMvxIosView CreateView(Type viewType)
        {
            var storyboard = viewType.GetCustomAttribute<MvxFromStoryboardAttribute>();
            if (storyboard == null)
                return (IMvxIosView)Activator.CreateInstance(viewType);
            return (IMvxIosView)UIStoryboard.FromName(storyboard.StoryboardName ?? viewType.Name, null).InstantiateViewController(viewType.Name);
        }

        private static IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(request.ViewModelType);
            MvxNavigationService.RunLifecycle(viewModel);
            return viewModel;
        }
    }

    /// <summary>
    /// The view of each view model among the iOS views: named by MvxViewFor or the generic view
    /// interface, else the view model of the view's name with "Model" added.
    /// </summary>
    public class MvxIosViewsContainer : MvxViewsContainer
    {
        private readonly List<Type> _viewModelTypes;

        public MvxIosViewsContainer(IEnumerable<Assembly> viewModelAssemblies)
        {
            _viewModelTypes = viewModelAssemblies.SelectMany(a => a.GetTypes())
                .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(IMvxViewModel).IsAssignableFrom(t)).ToList();
        }

        protected override Type ViewModelTypeOf(Type viewType)
            => base.ViewModelTypeOf(viewType) ?? _viewModelTypes.FirstOrDefault(t => t.Name == viewType.Name + "Model");
    }
}
