/*
 * Contract for sending feedback mail, with settable report addresses and application name.
 */
namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IMailService
    {
        string [] ReportEmails { get; set; }

        string ApplicationName { get; set; }

        void SendFeedback(string body = null);
    }
}
