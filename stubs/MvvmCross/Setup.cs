// Stand-in for MvvmCross.Core's setup, MvvmCross.Plugin and MvvmCross.Views: the platform-neutral
// start-up sequence that a platform setup runs (container, logging and typed loggers, dispatcher, plugins, the app
// and its registrations, the views of each view model, the presenter, navigation, and the binding
// registries: converters, target bindings and default binding names).
using System.Reflection;
using Microsoft.Extensions.Logging;
using MvvmCross.Base;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Parse.Binding;
using MvvmCross.Converters;
using MvvmCross.Exceptions;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Plugin
{
    /// <summary>
    /// Sets up the platform-neutral MvvmCross start-up sequence. InitializePrimary makes the
    /// container, sets it as Mvx.IoCProvider, and registers the setup, the logging services and the
    /// main-thread dispatcher. InitializeSecondary uses that container, so it must come after. It
    /// loads plugins, registers navigation, fills the views container from the view assemblies,
    /// registers the presenter and the app, initializes the app, and then builds the binding
    /// registries. The views container maps each view model to one view, named either by MvxViewFor
    /// or by IMvxView&lt;T&gt;. The plugin manager loads a plugin type only on its first request,
    /// unless forceLoad is set.
    /// </summary>
    public interface IMvxPlugin
    {
        void Load();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MvxPluginAttribute : Attribute
    {
    }

    public interface IMvxPluginManager
    {
        void EnsurePluginLoaded<TPlugin>(bool forceLoad = false) where TPlugin : IMvxPlugin;
    }

    public class MvxPluginManager : IMvxPluginManager
    {
        private readonly HashSet<Type> _loaded = new();

        public void EnsurePluginLoaded<TPlugin>(bool forceLoad = false) where TPlugin : IMvxPlugin
        {
            if (_loaded.Add(typeof(TPlugin)) || forceLoad)
            {
                ((IMvxPlugin)Mvx.IoCProvider.IoCConstruct(typeof(TPlugin))).Load();
            }
        }
    }
}

namespace MvvmCross.Plugin.Messenger
{
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMvxMessenger, MvxMessengerHub>();
    }
}

namespace MvvmCross.Views
{
    public interface IMvxView : IMvxDataConsumer
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public interface IMvxView<TViewModel> : IMvxView where TViewModel : class, IMvxViewModel
    {
        new TViewModel ViewModel { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MvxViewForAttribute : Attribute
    {
        public MvxViewForAttribute(Type viewModel) { ViewModel = viewModel; }
        public Type ViewModel { get; }
    }

    public interface IMvxViewsContainer
    {
        void Add(Type viewModelType, Type viewType);
        Type GetViewType(Type viewModelType);
    }

    /// <summary>
    /// The view of each view model: a view names its view model by its generic view interface or
    /// by MvxViewFor; two views of one view model are refused, as one is shown for it.
    /// </summary>
    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> _views = new();

        public void Add(Type viewModelType, Type viewType)
        {
            if (_views.TryGetValue(viewModelType, out var existing) && existing != viewType)
            {
                throw new MvxException($"You have more than one View registered for the ViewModels: {viewModelType.Name} ({existing.Name}, {viewType.Name})");
            }

            _views[viewModelType] = viewType;
        }

        public Type GetViewType(Type viewModelType)
            => _views.TryGetValue(viewModelType, out var viewType)
                ? viewType
                : throw new MvxException($"View Type not found for {viewModelType.Name}");

        public void AddAll(IEnumerable<Assembly> viewAssemblies)
        {
            foreach (var viewType in viewAssemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(IMvxView).IsAssignableFrom(t)))
            {
                var viewModelType = ViewModelTypeOf(viewType);
                if (viewModelType != null && viewModelType != typeof(MvxNullViewModel) && !viewModelType.IsInterface && !viewModelType.IsAbstract)
                {
                    Add(viewModelType, viewType);
                }
            }
        }

        /// <summary>The view model a view names by MvxViewFor or by its generic view interface, or null.</summary>
        protected virtual Type ViewModelTypeOf(Type viewType)
            => viewType.GetCustomAttribute<MvxViewForAttribute>()?.ViewModel
                ?? viewType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IMvxView<>))?.GetGenericArguments()[0];
    }
}

namespace MvvmCross.ViewModels
{
    public class MvxNullViewModel : MvxViewModel
    {
    }
}

namespace MvvmCross.Core
{
    public interface IMvxSetup
    {
        void InitializePrimary();
        void InitializeSecondary();
    }

    /// <summary>
    /// The start-up sequence: primary (container, logging, dispatcher), then secondary (plugins,
    /// the app's registrations, views, presenter, navigation, then the platform's last chance,
    /// which builds the binding registries).
    /// </summary>
    public abstract class MvxSetup : IMvxSetup
    {
        protected IMvxIoCProvider IocProvider { get; private set; }

        public virtual void InitializePrimary()
        {
            IocProvider = Mvx.IoCProvider = new MvxIoCProvider();
            IocProvider.RegisterSingleton<IMvxSetup>(this);
            InitializeLoggingServices(IocProvider);
            var dispatcher = CreateMainThreadDispatcher();
            IocProvider.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(dispatcher);
            IocProvider.RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);
        }

        public virtual void InitializeSecondary()
        {
            var pluginManager = new MvxPluginManager();
            IocProvider.RegisterSingleton<IMvxPluginManager>(pluginManager);
            LoadPlugins(pluginManager);
            IocProvider.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            var viewsContainer = CreateViewsContainer();
            viewsContainer.AddAll(GetViewAssemblies());
            IocProvider.RegisterSingleton<IMvxViewsContainer>(viewsContainer);
            var presenter = CreateViewPresenter();
            if (presenter != null)
            {
                IocProvider.RegisterSingleton(presenter);
            }

            var app = CreateApp(IocProvider);
            IocProvider.RegisterSingleton(app);
            app.Initialize();
            InitializeLastChance(IocProvider);
        }

        protected virtual void InitializeLoggingServices(IMvxIoCProvider iocProvider)
        {
            var logProvider = CreateLogProvider();
            if (logProvider != null)
            {
                iocProvider.RegisterSingleton(logProvider);
            }

            var logFactory = CreateLogFactory();
            if (logFactory != null)
            {
                iocProvider.RegisterSingleton(logFactory);
                iocProvider.RegisterType(typeof(ILogger<>), typeof(Logger<>));
            }
        }

        protected virtual ILoggerProvider CreateLogProvider() => null;

        protected virtual ILoggerFactory CreateLogFactory() => null;

        protected virtual MvxMainThreadAsyncDispatcher CreateMainThreadDispatcher() => new();

        protected abstract IMvxApplication CreateApp(IMvxIoCProvider iocProvider);

        protected virtual IMvxViewPresenter CreateViewPresenter() => null;

        protected virtual MvxViewsContainer CreateViewsContainer() => new();

        /// <summary>
        /// In this stub, no plugin is loaded unless a subclass overrides this method. MvvmCross
        /// itself loads the classes marked MvxPlugin from the plugin assemblies.
        /// </summary>
        public virtual void LoadPlugins(IMvxPluginManager pluginManager)
        {
        }

        public virtual IEnumerable<Assembly> GetViewAssemblies() => new[] { GetType().Assembly };

        public virtual IEnumerable<Assembly> GetViewModelAssemblies() => Array.Empty<Assembly>();

        protected virtual IEnumerable<Assembly> ValueConverterAssemblies => GetViewModelAssemblies().Concat(GetViewAssemblies()).Distinct();

        protected virtual IEnumerable<Type> ValueConverterHolders => new List<Type>();

        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider) => InitializeBindingBuilder(iocProvider);

        protected virtual void InitializeBindingBuilder(IMvxIoCProvider iocProvider)
        {
            var converters = new MvxValueConverterRegistry();
            iocProvider.RegisterSingleton<IMvxValueConverterLookup>(converters);
            iocProvider.RegisterSingleton<IMvxValueConverterRegistry>(converters);
            FillValueConverters(converters);

            var targets = new MvxTargetBindingFactoryRegistry();
            iocProvider.RegisterSingleton<IMvxTargetBindingFactory>(targets);
            iocProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(targets);
            FillTargetFactories(targets);

            var names = new MvxBindingNameRegistry();
            iocProvider.RegisterSingleton<IMvxBindingNameLookup>(names);
            iocProvider.RegisterSingleton<IMvxBindingNameRegistry>(names);
            FillBindingNames(names);

            iocProvider.RegisterSingleton<IMvxBindingDescriptionParser>(new MvxBindingDescriptionParser());
        }

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            var filler = new MvxValueConverterRegistryFiller(registry);
            foreach (var assembly in ValueConverterAssemblies)
            {
                filler.FillFrom(assembly);
            }

            foreach (var holder in ValueConverterHolders)
            {
                filler.FillFrom(holder);
            }
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }

        protected virtual void FillBindingNames(IMvxBindingNameRegistry registry)
        {
        }
    }
}
