using ALVETRA.Xamarin.Core.Services.Interfaces;
using Android.Runtime;
using MvvmCross;
using SytaRio.Core;
using SytaRio.Droid;
using Xunit;

namespace SytaRio.Droid.Tests;

public class StartTests
{
    /// <summary>
    /// The app starts as Android starts it: creating the application runs the real Setup, whose
    /// registrations give the core the Android services it resolves.
    /// </summary>
    [Fact]
    public void ApplicationRunsTheSetup()
    {
        SytaRio.Core.Tests.TestDevice.Install();
        var application = new TransitApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        // The device has the app installed.
        application.PackageManager.AddPackage(new Android.Content.PM.PackageInfo { PackageName = application.PackageName, VersionName = "1.0", ApplicationInfo = application.ApplicationInfo });
        application.OnCreate();

        Assert.IsType<MaterialDialogService>(Mvx.IoCProvider.Resolve<IDialogService>());
        Assert.IsType<AndroidQTicketingAppLauncherService>(Mvx.IoCProvider.Resolve<IQTicketingAppLauncherService>());
        Assert.NotNull(Mvx.IoCProvider.Resolve<IAnalyticsService>());
    }
}
