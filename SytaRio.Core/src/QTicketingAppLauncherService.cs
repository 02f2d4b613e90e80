using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using MvvmCross;
using SytaRio.Core.Common;

namespace SytaRio.Core
{
    /// <summary>
    /// Opens the ticketing app, or its store page when it is not installed.
    /// </summary>
    public interface IQTicketingAppLauncherService
    {
        void LaunchApp();
    }

    public abstract class QTicketingAppLauncherService : IQTicketingAppLauncherService
    {
        private ILogger _logger;

        protected ILogger Logger => _logger ??= Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType().Name);

        public abstract bool IsAppInstalled();

        public abstract void InstallApp();

        public void LaunchApp()
        {
            if (IsAppInstalled())
            {
                TryLaunchAppById();
            }
            else
            {
                InstallApp();
            }
        }

        /// <summary>
        /// Opens the app through its URL scheme.
        /// </summary>
        protected virtual void TryLaunchAppById()
        {
            Mvx.IoCProvider.Resolve<IPlatformService>().LaunchUrl(Constants.QTicketing.AppSchemeUrl);
        }
    }
}
