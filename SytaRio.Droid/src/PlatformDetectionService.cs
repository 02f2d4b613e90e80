using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Platforms.Android;
using SytaRio.Core;

namespace SytaRio.Droid
{
    public class PlatformDetectionService : IPlatformDetectionService
    {
        public VersionPlatform Platform { get; }

        public string AppId { get; }

        public string UriToAppDetails { get; }

        public PlatformDetectionService()
        {
            Platform = VersionPlatform.Android;

            // The package name is read from PackageManager's package info, and the same name also
            // forms the store URI.
            var appInfo = Application.Context.PackageManager!.GetPackageInfo(Application.Context.PackageName!, PackageInfoFlags.MetaData);
            AppId = appInfo.PackageName!;
            UriToAppDetails = $"market://details?id={AppId}";
        }

        public async Task TerminateApp()
        {
            await Mvx.IoCProvider!.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                var androidCurrentTopActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

                // The task is removed only when a top activity is known. The process is killed in
                // either case.
                if (androidCurrentTopActivity?.Activity != null)
                {
                    androidCurrentTopActivity.Activity.FinishAndRemoveTask();
                }

                Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
            });
        }
    }
}
