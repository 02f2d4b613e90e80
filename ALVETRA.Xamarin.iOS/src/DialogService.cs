using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using UIKit;

namespace ALVETRA.Xamarin.iOS
{
    /// <summary>
    /// Provide iOS-specific implementation of <see cref="IDialogService"/>: alerts and action
    /// sheets presented over the topmost controller.
    /// </summary>
    public class DialogService : IDialogService
    {
        private const string OkButtonText = "OK";
        private const string CancelButtonText = "Cancel";

        /// <summary>
        /// Show an alert with a single OK button; completes when it is tapped.
        /// </summary>
        public Task Show(string message, string title = "Information", string okText = null)
            => Present(UIAlertControllerStyle.Alert, title, message, null, null, null, okText ?? OkButtonText);

        /// <summary>
        /// Show an alert with OK and Cancel buttons; true when OK is tapped.
        /// </summary>
        public async Task<bool> Confirm(string message, string title = "Question", string buttonOk = null, string buttonCancel = null)
            => await Present(UIAlertControllerStyle.Alert, title, message, buttonCancel ?? CancelButtonText, null, null, buttonOk ?? OkButtonText) == 0;

        /// <summary>
        /// Show an alert with the buttons, and Cancel when asked; the index of the button tapped, -1 for Cancel.
        /// </summary>
        public Task<int> Select(string message, string title, bool isCancel, params string[] buttons)
            => Present(UIAlertControllerStyle.Alert, title, message, isCancel ? CancelButtonText : null, null, null, buttons);

        /// <summary>
        /// Show an action sheet with the buttons, then the preferred and destructive actions when
        /// given; the index of the one tapped in that order, -1 for the cancel button.
        /// </summary>
        public Task<int> Select(string title, string cancel, string preferredAction = null, string destructiveAction = null, params string[] buttons)
            => Present(UIAlertControllerStyle.ActionSheet, title, null, cancel, preferredAction, destructiveAction, buttons);

        /// <summary>
        /// Presents the alert on the main thread over the topmost controller; with none to present
        /// over, nothing is shown and the answer is -1.
        /// </summary>
        private static Task<int> Present(UIAlertControllerStyle style, string title, string message, string cancel, string preferredAction, string destructiveAction, params string[] buttons)
        {
            var tcs = new TaskCompletionSource<int>();
            UIApplication.SharedApplication.InvokeOnMainThread(() =>
            {
                var controller = PresentingController.Find();
                if (controller == null)
                {
                    tcs.TrySetResult(-1);
                    return;
                }

                var alert = UIAlertController.Create(title, message, style);
                var count = 0;
                UIAlertAction AddAction(string text, UIAlertActionStyle actionStyle)
                {
                    var index = count++;
                    var action = UIAlertAction.Create(text, actionStyle, a => tcs.TrySetResult(index));
                    alert.AddAction(action);
                    return action;
                }

                foreach (var button in buttons ?? new string[0])
                    AddAction(button, UIAlertActionStyle.Default);
                if (preferredAction != null)
                    alert.PreferredAction = AddAction(preferredAction, UIAlertActionStyle.Default);
                if (destructiveAction != null)
                    AddAction(destructiveAction, UIAlertActionStyle.Destructive);

                if (cancel != null)
                    alert.AddAction(UIAlertAction.Create(cancel, UIAlertActionStyle.Cancel, a => tcs.TrySetResult(-1)));

                controller.PresentViewController(alert, true, null);
            });
            return tcs.Task;
        }
    }
}
