/*
 * Configures how the app starts under MvvmCross on Android. It decides which assemblies and
 * namespace abbreviations layouts may use for view classes, which value converters and custom
 * binding targets bindings can use, and which plugins load. It also sets up logging, builds the
 * view presenter and fills the IoC container with services. MvvmCross calls these overrides itself
 * during startup. InitializeLastChance does the registrations and then resolves the tracking
 * service to stop tracking. CreateLogFactory sets Serilog's static logger, which the returned
 * provider and factory both write through.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AndroidX.AppCompat.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.RecyclerView.Widget;
using ALVETRA.Xamarin.Android;
using ALVETRA.Xamarin.Android.Services;
using ALVETRA.Xamarin.Core;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.Navigation;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Parse.Binding.Lang;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.IoC;
using MvvmCross.Plugin;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Plugin.Visibility.Platforms.Android;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using Serilog;
using Serilog.Events;
using Serilog.Extensions.Logging;
using SytaRio.Core;
using static SytaRio.Core.Common.Constants;
using SytaRio.Core.Services;
using SytaRio.Core.Services.Contracts;
using SytaRio.Droid.Binding;
using SytaRio.Droid.Services;
using SytaRio.Droid.Views;

namespace SytaRio.Droid
{
    public class Setup : MvxAndroidSetup<App>
    {

        protected override IEnumerable<Assembly> AndroidViewAssemblies
        {
            get
            {
                // Starts from the framework's default list and appends the assembly of each widget
                // type, so layout XML can name RecyclerView, DrawerLayout, Toolbar,
                // FloatingActionButton, NavigationView and MvxRecyclerView. Each read builds a new
                // list, and CreateViewPresenter reads this same getter.
                var assemblies = new List<Assembly>(base.AndroidViewAssemblies);
                assemblies.Add(typeof(RecyclerView).Assembly);
                assemblies.Add(typeof(DrawerLayout).Assembly);
                assemblies.Add(typeof(Toolbar).Assembly);
                assemblies.Add(typeof(FloatingActionButton).Assembly);
                assemblies.Add(typeof(NavigationView).Assembly);
                assemblies.Add(typeof(MvxRecyclerView).Assembly);
                return assemblies;
            }
        }

        protected override IEnumerable<System.Type> ValueConverterHolders
        {
            get
            {
                // The base enumerable is copied into a new list because an IEnumerable has no Add.
                // ConvertersHolder is appended last, so the converters it declares are available
                // by name alongside the defaults.
                var converterHolders = base.ValueConverterHolders;

                // custom holders
                var newList = new List<System.Type>();
                newList.AddRange(converterHolders);
                newList.Add(typeof(ConvertersHolder));
                return newList;
            }
        }

        /// <summary>
        /// Lets layouts write the short "controls" prefix for views in the SytaRio.Droid.Controls
        /// namespace.
        /// </summary>
        protected override IDictionary<string, string> ViewNamespaceAbbreviations
        {
            get
            {
                // The base dictionary is changed in place. Assigning through the indexer adds the
                // entry, or overwrites an existing "controls" key, where Add would throw.
                var dict = base.ViewNamespaceAbbreviations;
                dict["controls"] = "SytaRio.Droid.Controls";
                return dict;
            }
        }


        protected override void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
            // The base registrations run first, and everything below is added on top of them.
            base.InitializeLastChance(iocProvider);
            // Registered as a type rather than a singleton, so every resolve of the factory gets a
            // new instance.
            iocProvider.RegisterType<IHttpMessageHandlerFactory, HttpMessageHandlerFactory>();

            // The settings service, the core's view models and the API client track through the
            // analytics service, which is started with the app's analytics keys and registered
            // before any of them is made.
            AndroidAnalyticsService.GoogleAnalyticsPropertyId = GoogleAnalyticsKey;
            AndroidAnalyticsService.XamarinInsightsKey = InsightsAnalyticsKey;
            AndroidAnalyticsService.ApplicationName = AppName;
            AndroidAnalyticsService.Instance.Init();
            iocProvider.RegisterSingleton<IAnalyticsService>(AndroidAnalyticsService.Instance);

            // One settings object is registered under both interfaces, so code resolving either
            // interface reads and writes the same settings state.
            var settingsService = new SettingsSerivce();
            iocProvider.RegisterSingleton<IBaseSettingsService>(settingsService);
            iocProvider.RegisterSingleton<ISettingsService<AppSettings>>(settingsService);
            // Lazy singletons are built on their first resolve, not here. A service's dependencies
            // only need to be registered by the time it is first resolved, so the order of this
            // list does not decide construction order.
            iocProvider.LazyConstructAndRegisterSingleton<IAppStateService<Core.Common.AppState>, AppStateService>();
            iocProvider.RegisterSingleton<IMvxLanguageBindingParser>(new MvxLanguageBindingParserFix());
            // Also registered as a type, so each consumer that resolves a timer service gets its
            // own instance.
            iocProvider.RegisterType<ITimerService, TimerService>();

            // These static settings (cancel label, dialog style, item layout) are assigned before
            // the dialog service is registered, and therefore before it can first be resolved and
            // used.
            MaterialDialogService.CancelButtonText = Core.Localization.AppStrings.Cancel;
            MaterialDialogService.AlertDialogStyleId = Resource.Style.MyMaterialDialogMaterialStyle;
            MaterialDialogService.AlertDialogItemLayoutId = Resource.Layout.SingleChoiceEnhanced;
            iocProvider.LazyConstructAndRegisterSingleton<IDialogService, MaterialDialogService>();
            iocProvider.LazyConstructAndRegisterSingleton<IWebNavigatorService, WebNavigatorService>();
            iocProvider.LazyConstructAndRegisterSingleton<IPlatformService, PlatformService>();
            iocProvider.LazyConstructAndRegisterSingleton<IMailService, MailService>();
            iocProvider.LazyConstructAndRegisterSingleton<IUrlSchemeService, AndroidUrlSchemeService>();
            iocProvider.LazyConstructAndRegisterSingleton<ITrackingService, AndroidTrackingService>();
            iocProvider.LazyConstructAndRegisterSingleton<IFirebaseService, FirebaseService>();
            iocProvider.LazyConstructAndRegisterSingleton<IDialerService, DialerService>();
            iocProvider.LazyConstructAndRegisterSingleton<IConnectivityService, ConnectivityService>();
            iocProvider.LazyConstructAndRegisterSingleton<IPushNotificationService, AndroidPushNotificationService>();
            iocProvider.LazyConstructAndRegisterSingleton<IClipboardService, ClipboardService>();
            iocProvider.LazyConstructAndRegisterSingleton<ISytaRioApiService, SytaRioApiService>();
            iocProvider.LazyConstructAndRegisterSingleton<IFileService, FileService>();
            iocProvider.LazyConstructAndRegisterSingleton<IPlatformDetectionService, PlatformDetectionService>();
            iocProvider.LazyConstructAndRegisterSingleton<IPersistentDialogService, PersistentDialogService>();
            iocProvider.LazyConstructAndRegisterSingleton<IUpdateService, UpdateService>();
            iocProvider.LazyConstructAndRegisterSingleton<IBindableDataService, BindableDataService>();
            iocProvider.LazyConstructAndRegisterSingleton<IBeaconHealthService, BeaconHealthService>();
            iocProvider.LazyConstructAndRegisterSingleton<ILoginService, LoginService>();
            iocProvider.LazyConstructAndRegisterSingleton<IBarcodeService, BarcodeService>();
            iocProvider.LazyConstructAndRegisterSingleton<ITipService, TipService>();
            iocProvider.LazyConstructAndRegisterSingleton<ISentryService, AndroidSentryService>();
            iocProvider.LazyConstructAndRegisterSingleton<IPermissionService, AndroidPermissionService>();
            iocProvider.LazyConstructAndRegisterSingleton<IPermissionOrchestrator, PermissionOrchestrator>();
            iocProvider.LazyConstructAndRegisterSingleton<IQTicketingAppLauncherService, AndroidQTicketingAppLauncherService>();

            // Resolving here builds the lazily registered tracking service once every registration
            // above is in place. It then cancels both itinerary and bus-stop tracking on every
            // setup, so the app starts with neither kind of tracking active.
            var trackingService = iocProvider.Resolve<ITrackingService>();
            trackingService.CancelItineraryTracking();
            trackingService.CancelBusStopTracking();
        }

        protected override ILoggerProvider CreateLogProvider()
        {
            // Passing null makes the provider write through Serilog's static Log.Logger, which
            // CreateLogFactory assigns.
            return new SerilogLoggerProvider(null);
        }

        protected override ILoggerFactory CreateLogFactory()
        {
            // Every level from Verbose up goes to the Android log. The :l specifiers print string
            // values without quotes.
            var configuration =
                new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.AndroidLog(
                    outputTemplate: "[{Level}] {Message:l}{NewLine:l}{Exception:l}");

            // QA builds also write Information events, and only those, as JSON to the day's
            // "info-log" file (info-logyyyyMMdd, the name the diagnostic screen reads) under
            // FileService.RootFolder. The size limit is 1073741824 bytes (1 GiB) and only one file
            // is kept. Writes are buffered and flushed every 10 seconds, so
            // up to about 10 seconds of entries can be lost if the process dies.
            if (Environments.IsQA)
            {
                string logPath = System.IO.Path.Combine(FileService.RootFolder, "info-log");
                // This is a sub-logger whose lambda parameter shadows the outer configuration. The
                // Information-only filter therefore applies to the file sink alone, and the
                // Android log still receives all levels.
                configuration.WriteTo.Logger(configuration =>
                {
                    configuration.Filter.ByIncludingOnly(e => e.Level == LogEventLevel.Information)
                        .WriteTo.File(new Serilog.Formatting.Json.JsonFormatter(), logPath, LogEventLevel.Verbose,
                            fileSizeLimitBytes: 1073741824, buffered: true, rollingInterval: RollingInterval.Day,
                            flushToDiskInterval: TimeSpan.FromSeconds(10), retainedFileCountLimit: 1);
                }, LogEventLevel.Verbose, null);
            }

            // Assigns the global logger before the factory is returned. The parameterless
            // SerilogLoggerFactory also writes through Log.Logger, so this assignment has to
            // happen first.
            Log.Logger = configuration.CreateLogger();
            return new SerilogLoggerFactory();
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            // The presenter gets the extended list from the AndroidViewAssemblies getter. It is
            // also registered as the IMvxAndroidViewPresenter singleton, so other code resolves
            // this same instance.
            var presenter = new AndroidViewPresenter(AndroidViewAssemblies);
            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);
            return presenter;
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // Base targets are registered first. Each call below then adds a binding target keyed
            // by a property name, such as "HtmlText" on a TextView or "TripLegs" on a
            // FlexboxLayout, which layouts and binding sets can use on that view type.
            base.FillTargetFactories(registry);

            registry.RegisterCustomBindingFactory<Android.Views.View>(
                "Background",
                view => new MvxViewBackgroundDrawableBinding(view));

            registry.RegisterCustomBindingFactory<Android.Views.View>(
                "BackgroundColor",
                view => new MvxViewBackgroundBinding(view));

            registry.RegisterCustomBindingFactory<Android.Widget.TextView>(
                "TextColor",
                view => new MvxTextForegroundBinding(view));

            registry.RegisterCustomBindingFactory<Android.Widget.TextView>(
                "HtmlText",
                view => new HtmlTextViewBinding(view));

            registry.RegisterCustomBindingFactory<FloatingActionButton>(
                "FabBackground",
                view => new MvxFabBackgroundBinding(view));

            registry.RegisterCustomBindingFactory<Android.Widget.ImageButton>(
                "ImageSourceId",
                view => new ImageButtonSrcBinding(view));

            registry.RegisterCustomBindingFactory<Android.Views.View>(
                "DrawableSrcId",
                view => new MvxViewBackgroundDrawableIdBinding(view));

            registry.RegisterCustomBindingFactory<Android.Views.View>(
                "ContentDescription",
                view => new MvxContentDescriptionBinding(view));

            registry.RegisterCustomBindingFactory<Google.Android.Flexbox.FlexboxLayout>(
                "TripLegs",
                view => new FlexboxTripLegsBinding(view));

            registry.RegisterCustomBindingFactory<Android.Widget.LinearLayout>(
                "TripSteps",
                view => new TripStepsBinding(view));

            registry.RegisterCustomBindingFactory<Android.Widget.ImageView>(
                "ImagePath",
                view => new ImagePathBinding(view));
        }

        public override void LoadPlugins(IMvxPluginManager pluginManager)
        {
            // After the base plugins, loads the Messenger plugin and the Android Visibility
            // plugin. The Visibility plugin supplies the "Visibility" converter that ArrivalsView
            // names in its loading-indicator binding.
            base.LoadPlugins(pluginManager);
            pluginManager.EnsurePluginLoaded<MvvmCross.Plugin.Messenger.Plugin>();
            pluginManager.EnsurePluginLoaded<MvvmCross.Plugin.Visibility.Platforms.Android.Plugin>();
        }
    }
}
