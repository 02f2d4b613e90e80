/*
 * Configures MvvmCross for the iOS app. It registers platform services in the IoC container, adds
 * value converters and custom bindings, sends Serilog output to NSLog, and loads the Messenger
 * plugin. Most services are lazy singletons that are built on first resolve. The analytics and
 * settings services are created eagerly, so they exist before anything that resolves them. The
 * view presenter is also placed in the container when MvvmCross asks for it.
 */
using System;
using System.Collections.Generic;
using ALVETRA.Xamarin.Core;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using ALVETRA.Xamarin.iOS;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Ios.Core;
using MvvmCross.Platforms.Ios.Presenters;
using MvvmCross.Plugin;
using MvvmCross.ViewModels;
using Serilog;
using Serilog.Extensions.Logging;
using SytaRio.Core;
using SytaRio.iOS.Services;
using AppSettings = SytaRio.Core.AppSettings;

namespace SytaRio.iOS
{
    public class Setup<TApplication> : MvxIosSetup<TApplication>
        where TApplication : class, IMvxApplication, new()
    {
        /// <summary>
        /// Each read takes the base list and adds ConverterHolder, so its converters are scanned
        /// together with the framework's.
        /// </summary>
        protected override List<Type> ValueConverterHolders
        {
            get
            {
                var holders = base.ValueConverterHolders;
                holders.Add(typeof(ConverterHolder));

                return holders;
            }
        }

        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider)
        {
            return new App();
        }

        protected override void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
            base.InitializeLastChance(iocProvider);


            // Lazy registrations like this one create their instance only on the first resolve and
            // return that same instance afterwards.
            iocProvider.LazyConstructAndRegisterSingleton<IHttpMessageHandlerFactory, HttpMessageHandlerFactory>();

            // The settings service, the core's view models and the API client report through the
            // analytics service, so it is registered before any of them is made.
            iocProvider.RegisterSingleton<IAnalyticsService>(new iOSAnalyticsService());

            // A single instance is registered under both interfaces, so either one resolves to the
            // same settings state.
            var settingsService = new SettingsService();
            iocProvider.RegisterSingleton<IBaseSettingsService>(settingsService);
            iocProvider.RegisterSingleton<ISettingsService<AppSettings>>(settingsService);

            // Registered as a type rather than a singleton, so each resolve gets a new
            // TimerService.
            iocProvider.RegisterType<ITimerService, TimerService>();

            iocProvider.LazyConstructAndRegisterSingleton<IDialogService, ALVETRA.Xamarin.iOS.DialogService>();
            iocProvider.LazyConstructAndRegisterSingleton<IAppStateService<Core.Common.AppState>, iOSAppStateService>();
            iocProvider.LazyConstructAndRegisterSingleton<IPlatformService, PlatformService>();
            iocProvider.LazyConstructAndRegisterSingleton<ALVETRA.Xamarin.Core.Services.Interfaces.IMailService, iOSMailService>();
            iocProvider.LazyConstructAndRegisterSingleton<IWebNavigatorService, WebNavigatorService>();
            iocProvider.LazyConstructAndRegisterSingleton<IUrlSchemeService, iOSUrlSchemeService>();
            iocProvider.LazyConstructAndRegisterSingleton<IQTicketingAppLauncherService, iOSQTicketingAppLauncherService>();
            iocProvider.LazyConstructAndRegisterSingleton<ITrackingService, iOSTrackingService>();
            iocProvider.LazyConstructAndRegisterSingleton<Core.Services.Contracts.IFirebaseService, FirebaseService>();
            iocProvider.LazyConstructAndRegisterSingleton<IDialerService, DialerService>();
            iocProvider.LazyConstructAndRegisterSingleton<IConnectivityService, Services.ConnectivityService>();
            iocProvider.LazyConstructAndRegisterSingleton<IPushNotificationService, iOSPushNotificationService>();
            iocProvider.LazyConstructAndRegisterSingleton<IClipboardService, ClipboardService>();
            iocProvider.LazyConstructAndRegisterSingleton<IFileService, FileService>();
            iocProvider.LazyConstructAndRegisterSingleton<IPlatformDetectionService, PlatformDetectionService>();
            iocProvider.LazyConstructAndRegisterSingleton<Core.Services.IPersistentDialogService, PersistentDialogService>();
            iocProvider.LazyConstructAndRegisterSingleton<Core.Services.IUpdateService, Core.Services.UpdateService>();
            iocProvider.LazyConstructAndRegisterSingleton<Core.Services.Contracts.IPermissionOrchestrator, Core.Services.PermissionOrchestrator>();
            iocProvider.LazyConstructAndRegisterSingleton<Core.Services.Contracts.IPermissionService, iOSPermissionService>();
            // The factory returns BeaconHealthService.Instance, so resolving through the container
            // and calling Instance directly give the same object.
            iocProvider.LazyConstructAndRegisterSingleton<IBeaconHealthService>(() => BeaconHealthService.Instance);
        }

        protected override ILoggerProvider CreateLogProvider()
        {
            return new SerilogLoggerProvider();
        }

        protected override ILoggerFactory CreateLogFactory()
        {
            // Sets the global Serilog logger at Verbose level before the factory is returned, so
            // all levels reach NSLog.
            Serilog.Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Verbose()
                .WriteTo.NSLog()
                .CreateLogger();
            
            return new SerilogLoggerFactory();
        }
        /// <summary>
        /// Only defers to the base class; no logging services are added here.
        /// </summary>
        protected override void InitializeLoggingServices(IMvxIoCProvider iocProvider)
        {
            base.InitializeLoggingServices(iocProvider);
        }
        protected override IMvxIosViewPresenter CreateViewPresenter()
        {
            // The presenter is registered by hand so that other code can resolve
            // IMvxIosViewPresenter and get this same instance.
            var presenter = new IosViewPresenter(ApplicationDelegate, Window);
            Mvx.IoCProvider.RegisterSingleton<IMvxIosViewPresenter>(presenter);

            return presenter;
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // The custom bindings for Selected, ButtonTitle and AccessibilityLabel are added
            // before the base registrations.
            registry.RegisterPropertyInfoBindingFactory(typeof(MvxUIButtonSelectedTargetBinding), typeof(UIKit.UIButton), "Selected");
            registry.RegisterCustomBindingFactory<UIKit.UIButton>("ButtonTitle", (b) => new MvxUIButtonTitleBinding(b));
            registry.RegisterCustomBindingFactory<UIKit.UIView>("AccessibilityLabel", b => new MvxAccessibilityBinding(b));

            base.FillTargetFactories(registry);
        }

        public override void LoadPlugins(IMvxPluginManager pluginManager)
        {
            base.LoadPlugins(pluginManager);
            // Loaded after the base plugins so the Messenger is available to view models.
            pluginManager.EnsurePluginLoaded<MvvmCross.Plugin.Messenger.Plugin>();
        }
    }
}
