/*
 * Contract for async dialogs: showing a message, a confirmation that returns a bool, and two
 * Select overloads that return an int for the chosen button.
 */
using System.Threading.Tasks;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IDialogService
    {
        Task Show(string message, string title = "Information", string okText = null);

        Task<bool> Confirm(string message, string title = "Question", string buttonOk = null, string buttonCancel = null);

        /// <summary>
        /// Take care with overload resolution: this Select takes the message first plus a bool,
        /// while the other takes the title first plus string action names.
        /// </summary>
        Task<int> Select(string message, string title, bool isCancel, params string [] buttons);

        //https://developer.xamarin.com/api/member/Xamarin.IOS.MonoTouch.UIKit.UIAlertView.GetItemAtIndex/p/System.nint/
        Task<int> Select(
            string title,
            string cancel,
            string preferredAction = null,
            string destructiveAction = null,
            params string [] buttons
        );
    }
}
