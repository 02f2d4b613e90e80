/*
 * Contract for calling a phone number, with an optional title.
 */
namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IDialerService
    {
        void Call(string number, string title = null);
    }
}
