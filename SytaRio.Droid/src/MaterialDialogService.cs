/*
 * Shows Android alert dialogs for the app's dialog service and returns the user's answer as a
 * task. Each method looks up the current top activity, builds and shows the dialog on the main
 * thread through the dispatcher, and then awaits a TaskCompletionSource that the button, cancel or
 * dismiss handlers complete. The static style, item layout and cancel text are shared by every
 * dialog, so they need to be set before the first call. The Select overloads list their choices
 * through MaterialDialogAdapter and return the tapped index, or -1 when the cancel button is
 * pressed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using AndroidX.AppCompat.App;
using Android.Widget;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Platforms.Android;
using ALVETRA.Xamarin.Android.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;

namespace SytaRio.Droid
{
    public class MaterialDialogService : IDialogService
    {
        /// <summary>
        /// Dialog building is posted through this to the main thread, where Android views have to
        /// be created.
        /// </summary>
        private readonly IMvxMainThreadDispatcher _dispatcher;

        /// <summary>
        /// Set by Setup before the service is made: the text of the Cancel buttons, the dialog
        /// style and the layout of a list item.
        /// </summary>
        public static string CancelButtonText { get; set; } = "Cancel";
        public static int AlertDialogStyleId { get; set; }
        public static int AlertDialogItemLayoutId { get; set; }

        public MaterialDialogService(IMvxMainThreadDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Completes once the dialog closes, whether by OK, back or an outside tap; the bool set by
        /// the handlers is not passed on to the caller.
        /// </summary>
        public async Task Show(string message, string title = "Information", string okText = null)
        {
            // Resolved at call time so the dialog attaches to whichever activity is on top right
            // now.
            var currentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            var context = currentActivity.Activity;
            var taskCompletionSource = new TaskCompletionSource<bool>();

            _dispatcher.RequestMainThreadAction(() =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(context, AlertDialogStyleId);
                builder.SetMessage(message);
                builder.SetTitle(title);
                builder.SetPositiveButton(okText ?? "Ok", (s, e) =>
                {
                    taskCompletionSource.TrySetResult(true);
                });
                var dialog = builder.Create();
                dialog.CancelEvent += (s, e) => taskCompletionSource.TrySetResult(false);
                dialog.DismissEvent += (s, e) => taskCompletionSource.TrySetResult(false);
                dialog.Show();
            });
            await taskCompletionSource.Task;
        }

        /// <summary>
        /// Returns true only for the positive button; the negative button, back and an outside tap
        /// all give false.
        /// </summary>
        public async Task<bool> Confirm(string message, string title = "Question", string okButton = null, string cancelButton = null)
        {
            var currentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            var context = currentActivity.Activity;
            // Completed on the UI thread by whichever handler fires first; the Try form lets later
            // handlers run without throwing.
            var taskCompletionSource = new TaskCompletionSource<bool>();

            _dispatcher.RequestMainThreadAction(() =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(context, AlertDialogStyleId);
                builder.SetMessage(message);
                builder.SetTitle(title);
                // The positive label falls back to the shared DialogService.OkButtonText, while
                // Show falls back to the literal "Ok".
                builder.SetPositiveButton(okButton ?? DialogService.OkButtonText, (s, e) =>
                {
                    taskCompletionSource.TrySetResult(true);
                });
                builder.SetNegativeButton(cancelButton ?? CancelButtonText, (s, e) =>
                {
                    taskCompletionSource.TrySetResult(false);
                });
                var dialog = builder.Create();
                // Dismiss also fires after a button press, but by then the button has set the
                // result, so this false is ignored; back or an outside tap reaches only these
                // handlers and gives false.
                dialog.CancelEvent += (s, e) => taskCompletionSource.TrySetResult(false);
                dialog.DismissEvent += (s, e) => taskCompletionSource.TrySetResult(false);
                dialog.Show();
            });
            return await taskCompletionSource.Task;
        }

        /// <summary>
        /// The message becomes the dialog title and no body is shown. With buttons "A", "B", "C",
        /// tapping "B" returns 1.
        /// </summary>
        public async Task<int> Select(string message, string title, bool isCancel, params string[] buttons)
        {
            var currentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            var context = currentActivity.Activity;
            var taskCompletionSource = new TaskCompletionSource<int>();

            _dispatcher.RequestMainThreadAction(() =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(context, AlertDialogStyleId);
                builder.SetTitle(message);

                AlertDialog dialog = null;
                builder.SetAdapter(new MaterialDialogAdapter(context, AlertDialogItemLayoutId, buttons.ToList()), (s, e) =>
                {
                    // Which is the tapped row's position, and it matches the index into buttons
                    // because the adapter is filled from them in order.
                    var selected = (int)e.Which;
                    var d = (AlertDialog)s;
                    d.Dismiss();
                    taskCompletionSource.SetResult(selected);
                });
                builder.SetNegativeButton(CancelButtonText, (s, e) =>
                {
                    // -1 marks cancel; it cannot clash with a row index, because those start at 0.
                    taskCompletionSource.TrySetResult(-1);
                });
                dialog = builder.Create();
                dialog.Show();
            });
            return await taskCompletionSource.Task;
        }

        /// <summary>
        /// Follows the same flow as the other Select, but the title and the cancel label come from
        /// the caller rather than from CancelButtonText.
        /// </summary>
        public async Task<int> Select(string title, string cancel, string preferredAction = null, string destructiveAction = null, params string[] buttons)
        {
            var currentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            var context = currentActivity.Activity;
            var taskCompletionSource = new TaskCompletionSource<int>();

            _dispatcher.RequestMainThreadAction(() =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(context, AlertDialogStyleId);
                builder.SetTitle(title);

                AlertDialog dialog = null;
                var adapter = new MaterialDialogAdapter(context, AlertDialogItemLayoutId, buttons.ToList());
                builder.SetAdapter(adapter, (s, e) =>
                {
                    var selected = (int)e.Which;
                    var d = (AlertDialog)s;
                    d.Dismiss();
                    taskCompletionSource.SetResult(selected);
                });
                builder.SetNegativeButton(cancel, (s, e) =>
                {
                    taskCompletionSource.TrySetResult(-1);
                });
                dialog = builder.Create();
                dialog.Show();
            });
            return await taskCompletionSource.Task;
        }
    }
}
