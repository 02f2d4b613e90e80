// Stand-in for MvvmCross.Platforms.Ios.Core: the application delegate that names its setup, runs it
// as the app finishes launching and then runs the app's start in its window; the iOS setup runs the
// neutral MvxSetup sequence and adds the iOS parts (the window and delegate, the iOS presenter and
// popover source, the views found by name, the iOS target bindings and default binding names).
using System.Reflection;
using Foundation;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Presenters;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using UIKit;

namespace MvvmCross.Platforms.Ios.Core
{
    public interface IMvxApplicationDelegate : IUIApplicationDelegate
    {
    }

    public abstract class MvxIosSetup : MvxSetup
    {
        protected IMvxApplicationDelegate ApplicationDelegate { get; private set; }

        protected UIWindow Window { get; private set; }

        public virtual void PlatformInitialize(IMvxApplicationDelegate applicationDelegate, UIWindow window)
        {
            ApplicationDelegate = applicationDelegate;
            Window = window;
        }

        public override void InitializePrimary()
        {
            base.InitializePrimary();
            IocProvider.RegisterSingleton<IMvxPopoverPresentationSourceProvider>(new MvxPopoverPresentationSourceProvider());
        }

        /// <summary>The converter holder types, a list a setup adds its own to.</summary>
        protected override List<Type> ValueConverterHolders => new List<Type>();

        protected override IMvxIosViewPresenter CreateViewPresenter() => new MvxIosViewPresenter(ApplicationDelegate, Window);

        protected override MvxViewsContainer CreateViewsContainer() => new MvxIosViewsContainer(GetViewModelAssemblies());

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);
            MvxIosBindingBuilder.FillTargetFactories(registry);
        }

        protected override void FillBindingNames(IMvxBindingNameRegistry registry)
        {
            base.FillBindingNames(registry);
            MvxIosBindingBuilder.FillDefaultBindingNames(registry);
        }
    }

    public abstract class MvxIosSetup<TApplication> : MvxIosSetup where TApplication : class, IMvxApplication
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider) => (IMvxApplication)iocProvider.IoCConstruct(typeof(TApplication));

        public override IEnumerable<Assembly> GetViewModelAssemblies() => new[] { typeof(TApplication).Assembly };
    }

    /// <summary>
    /// The application delegate: as the app finishes launching it makes the window, makes and runs its
    /// setup, runs the app's start and shows the window.
    /// </summary>
    public abstract class MvxApplicationDelegate : UIApplicationDelegate, IMvxApplicationDelegate
    {
        public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            Window ??= new UIWindow(UIScreen.MainScreen.Bounds);
            var setup = CreateSetup();
            setup.PlatformInitialize(this, Window);
            setup.InitializePrimary();
            setup.InitializeSecondary();
            RunAppStart();
            Window.MakeKeyAndVisible();
            return true;
        }

        protected virtual void RunAppStart()
        {
            if (Mvx.IoCProvider.TryResolve<IMvxAppStart>(out var appStart) && !appStart.IsStarted)
                appStart.Start();
        }

        protected abstract MvxIosSetup CreateSetup();
    }

    public abstract class MvxApplicationDelegate<TMvxIosSetup, TApplication> : MvxApplicationDelegate
        where TMvxIosSetup : MvxIosSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected override MvxIosSetup CreateSetup() => new TMvxIosSetup();
    }
}
