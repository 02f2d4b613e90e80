/*
 * Contract for push notifications: registering and unregistering, handling tokens and failures,
 * clearing notifications, submitting the token and receiving notifications. Token handlers return
 * Task, and failure handlers take an error string.
 */
using System.Threading.Tasks;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IPushNotificationService
    {
        string PushToken { get; }

        void RegisterForPushes();

        Task HandleRegistration(string token);

        void HandleRegistrationFailure(string error);

        void ClearNotifications();

        Task SubmitPushToken();

        void Register();

        void Unregister();

        Task OnRegistered(string token);

        void OnRegistrationFailed(string error);

        void OnNotificationReceived(object notification);
    }
}
