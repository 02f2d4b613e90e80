/*
 * Keeps the push token a platform issues, logs registration results, and leaves the platform hooks
 * as empty virtual methods for subclasses. HandleRegistration rejects an empty token, stores and
 * logs it, then awaits SubmitPushToken, which throws unless a subclass overrides it. OnRegistered
 * stores and logs the token without submitting it. OnRegistrationFailed forwards to
 * HandleRegistrationFailure, which only logs.
 */
namespace ALVETRA.Xamarin.Core
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.Extensions.Logging;
    using MvvmCross;
    using Services.Interfaces;

    public abstract class BasePushNotificationService : IPushNotificationService
    {
        protected BasePushNotificationService()
        {
        }

        public string PushToken { get; private set; }

        private ILogger _logger;

        /// <summary>
        /// Resolves the logger factory on first read and caches one logger named after the runtime
        /// type, so each subclass logs under its own category.
        /// </summary>
        protected ILogger Logger => _logger ??= Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType().Name);

        public virtual async Task HandleRegistration(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                // An empty string is rejected here as well as null, both with the same exception.
                throw new ArgumentNullException("token");
            }

            // The token is stored before submitting so that an overriding SubmitPushToken can read
            // it from PushToken.
            PushToken = token;
            Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger("[PNS]").LogInformation(String.Format("Push Notifications Registration Id Received: {0}", token));

            await SubmitPushToken();
        }

        public virtual void HandleRegistrationFailure(string error)
        {
            Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger("[PNS]").LogInformation(string.Format("Failed to register for remote notifications: [{0}]", error));
        }

        public virtual Task SubmitPushToken()
        {
            throw new NotImplementedException("Do not call me");
        }

        public virtual void ClearNotifications()
        {
        }

        public virtual void RegisterForPushes()
        {
        }

        public virtual void Register()
        {
        }

        public virtual void Unregister()
        {
        }

        /// <summary>
        /// Keeps the token the platform issued; an empty token is kept too, and callers check it.
        /// </summary>
        public virtual Task OnRegistered(string token)
        {
            PushToken = token;
            Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger("[PNS]").LogInformation(String.Format("Push Notifications Registration Id Received: {0}", token));
            return Task.CompletedTask;
        }

        public virtual void OnRegistrationFailed(string error)
        {
            HandleRegistrationFailure(error);
        }

        public virtual void OnNotificationReceived(object notification)
        {
        }
    }
}
