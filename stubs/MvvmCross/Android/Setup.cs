// Stand-in for MvvmCross.Platforms.Android.Core: the Android setup runs the neutral MvxSetup
// sequence and adds the Android parts (globals, top activity, the Android presenter, the view
// classes layouts may name, the Android views' target bindings and default binding names); the setup
// singleton makes and runs the setup of the application once, whoever asks first.
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup : MvxSetup, IMvxAndroidGlobals
    {
        private readonly MvxAndroidLifetimeMonitor _lifetimeMonitor = new();

        public Context ApplicationContext { get; private set; }

        public virtual Assembly ExecutableAssembly => GetType().Assembly;

        public void PlatformInitialize(Application application)
        {
            ApplicationContext = application;
            application.RegisterActivityLifecycleCallbacks(_lifetimeMonitor);
        }

        public override void InitializePrimary()
        {
            base.InitializePrimary();
            IocProvider.RegisterSingleton<IMvxAndroidGlobals>(this);
            IocProvider.RegisterSingleton<IMvxAndroidCurrentTopActivity>(_lifetimeMonitor);
        }

        /// <summary>The assemblies whose view classes layouts may name.</summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { typeof(View).Assembly, typeof(MvxAndroidSetup).Assembly, ExecutableAssembly };

        /// <summary>Short prefixes layouts may write for view namespaces.</summary>
        protected virtual IDictionary<string, string> ViewNamespaceAbbreviations => new Dictionary<string, string> { ["Mvx"] = "MvvmCross.Platforms.Android.Binding.Views" };

        protected override IEnumerable<Assembly> ValueConverterAssemblies => base.ValueConverterAssemblies.Append(typeof(MvxAndroidSetup).Assembly).Distinct();

        protected override IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(AndroidViewAssemblies);

        /// <summary>The binding registries, and the view classes layouts may name.</summary>
        protected override void InitializeBindingBuilder(IMvxIoCProvider iocProvider)
        {
            base.InitializeBindingBuilder(iocProvider);
            iocProvider.RegisterSingleton<IMvxViewTypeResolver>(new MvxViewTypeResolver(AndroidViewAssemblies, ViewNamespaceAbbreviations));
        }

        /// <summary>The Android views' own targets: a click runs a command, a text and a checked state follow the source.</summary>
        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);
            registry.RegisterCustomBindingFactory<View>("Click", view => new MvxViewClickBinding(view));
            registry.RegisterCustomBindingFactory<TextView>("Text", view => new MvxTextViewTextTargetBinding(view));
            registry.RegisterCustomBindingFactory<CompoundButton>("Checked", view => new MvxCompoundButtonCheckedTargetBinding(view));
        }

        protected override void FillBindingNames(IMvxBindingNameRegistry registry)
        {
            base.FillBindingNames(registry);
            registry.AddOrOverwrite(typeof(TextView), nameof(TextView.Text));
            registry.AddOrOverwrite(typeof(Button), nameof(Button.Click));
            registry.AddOrOverwrite(typeof(CompoundButton), nameof(CompoundButton.Checked));
        }
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider) => (IMvxApplication)iocProvider.IoCConstruct(typeof(TApplication));

        public override IEnumerable<Assembly> GetViewModelAssemblies() => new[] { typeof(TApplication).Assembly };
    }

    /// <summary>The one setup of the application object (of its process): made from the application's setup type, run once.</summary>
    public class MvxAndroidSetupSingleton
    {
        private static readonly object Lock = new();
        private static MvxAndroidSetupSingleton _instance;
        private static Type _setupType;
        private bool _initialized;

        private MvxAndroidSetupSingleton(MvxAndroidSetup setup)
        {
            Setup = setup;
        }

        public MvxAndroidSetup Setup { get; }

        public static void RegisterSetupType<TSetup>() where TSetup : MvxAndroidSetup, new() => _setupType = typeof(TSetup);

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (Lock)
            {
                if (_instance != null && _instance.Setup.ApplicationContext == applicationContext.ApplicationContext)
                    return _instance;
                if (_setupType == null)
                    throw new Exceptions.MvxException("No setup type is registered: the application must be an MvxAndroidApplication");
                var setup = (MvxAndroidSetup)Activator.CreateInstance(_setupType);
                setup.PlatformInitialize((Application)applicationContext.ApplicationContext);
                return _instance = new MvxAndroidSetupSingleton(setup);
            }
        }

        /// <summary>Runs the setup, primary then secondary, unless it has run.</summary>
        public void EnsureInitialized()
        {
            lock (Lock)
            {
                if (_initialized)
                    return;
                _initialized = true;
                Setup.InitializePrimary();
                Setup.InitializeSecondary();
            }
        }
    }
}
