using System;
using System.Threading.Tasks;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;
using UIKit;

namespace SytaRio.iOS.Services
{
    /// <summary>
    /// Shows at most one choice alert at a time and keeps it until CloseSelect: a tapped button
    /// goes to the callback with its index and the cancel flag, and as an iOS alert closes on any
    /// tap, the alert is shown again unless the callback closed it. Cancel (-1) closes it.
    /// </summary>
    public class PersistentDialogService : IPersistentDialogService
    {
        private UIAlertController _alert;
        private TaskCompletionSource _closed;

        public async Task Select(string message, string title, bool isCancel, Func<int, bool, Task> buttonClicked, params string[] buttons)
        {
            // A second request while an alert is showing returns at once, without showing anything.
            if (_alert != null)
                return;

            var alert = _alert = UIAlertController.Create(title, message, UIAlertControllerStyle.Alert);
            _closed = new TaskCompletionSource();
            for (var i = 0; i < buttons.Length; i++)
            {
                var index = i;
                alert.AddAction(UIAlertAction.Create(buttons[i], UIAlertActionStyle.Default, async action =>
                {
                    await buttonClicked(index, isCancel);
                    if (_alert == alert)
                        Show(alert);
                }));
            }

            if (isCancel)
            {
                alert.AddAction(UIAlertAction.Create(AppStrings.Cancel, UIAlertActionStyle.Cancel, async action =>
                {
                    await buttonClicked(-1, isCancel);
                    await CloseSelect();
                }));
            }

            Show(alert);
            await _closed.Task;
        }

        public Task CloseSelect()
        {
            var alert = _alert;
            _alert = null;
            alert?.DismissViewController(true, null);
            _closed?.TrySetResult();
            return Task.CompletedTask;
        }

        private static void Show(UIAlertController alert)
        {
            UIApplication.SharedApplication.InvokeOnMainThread(() =>
            {
                var controller = UIApplication.SharedApplication.GetKeyWindow()?.RootViewController;
                while (controller?.PresentedViewController != null)
                    controller = controller.PresentedViewController;
                controller?.PresentViewController(alert, true, null);
            });
        }
    }
}
