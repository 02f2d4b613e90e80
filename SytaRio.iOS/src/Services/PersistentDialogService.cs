using System;
using System.Threading.Tasks;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;
using SytaRio.iOS.Views;
using UIKit;

namespace SytaRio.iOS.Services
{
    /// <summary>
    /// Shows at most one choice alert at a time, a PersistentAlertView, which stays open when a
    /// button is tapped: the tapped button goes to the callback with its index and the cancel flag.
    /// Cancel (-1) or CloseSelect closes it.
    /// </summary>
    public class PersistentDialogService : IPersistentDialogService
    {
        private PersistentAlertView _alert;

        public async Task Select(string message, string title, bool isCancel, Func<int, bool, Task> buttonClicked, params string[] buttons)
        {
            // A second request while an alert is showing returns at once, without showing anything.
            if (_alert != null)
                return;

            var alert = _alert = new PersistentAlertView(title, message, null, isCancel ? AppStrings.Cancel : null, buttons);
            var closed = new TaskCompletionSource();
            // Cancel, when there is one, is the alert's first button, so the buttons given count
            // from 0 after it and Cancel comes to -1.
            alert.Clicked += async (sender, e) => await buttonClicked((int)e.ButtonIndex - (isCancel ? 1 : 0), isCancel);
            alert.Dismissed += (sender, e) =>
            {
                if (_alert == alert)
                    _alert = null;
                closed.TrySetResult();
            };

            UIApplication.SharedApplication.InvokeOnMainThread(alert.Show);
            await closed.Task;
        }

        /// <summary>
        /// Dismisses the alert as its cancel button does, the one way it closes (with no cancel
        /// button, CancelButtonIndex is -1).
        /// </summary>
        public Task CloseSelect()
        {
            _alert?.DismissWithClickedButtonIndex(_alert.CancelButtonIndex, true);
            return Task.CompletedTask;
        }
    }
}
