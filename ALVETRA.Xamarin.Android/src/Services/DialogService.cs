using System;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Base;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Context = Android.Content.Context;

namespace ALVETRA.Xamarin.Android.Services
{
    /// <summary>
    /// Provide Android-specific implementation of <see cref="IDialogService"/>.
    /// </summary>
    public class DialogService : IDialogService
    {
        public static string OkButtonText { get; set; }
        public static string CancelButtonText { get; set; }

        #region Read-Only Fields

        private IMvxMainThreadDispatcher _dispatcher;

        /// <summary>
        /// Resolves the dispatcher lazily on first use when the parameterless constructor was used.
        /// </summary>
        private IMvxMainThreadDispatcher Dispatcher
        {
            get
            {
                if (_dispatcher == null)
                {
                    _dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadDispatcher>();
                }
                return _dispatcher;
            }
        }

        #endregion

        /// <summary>
        /// Initialize the default button titles.
        /// </summary>
        static DialogService()
        {
            OkButtonText = "OK";
            CancelButtonText = "Cancel";
        }

        /// <summary>
        /// Create a new <see cref="DialogService"/> instance.
        /// </summary>
        public DialogService(IMvxMainThreadDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public DialogService()
        {
        }

        /// <summary>
        /// Show an alert dialog with single Ok button.
        /// </summary>
        /// <param name="message">The dialog message.</param>
        /// <param name="title">The dialog title.</param>
        public async Task Show(string message, string title = "Information", string okText = null)
        {
            // Get active activity
            var activity = ActivityContext.Current;
            // Without an activity the dialog is skipped and the task completes immediately.
            if (activity == null)
                return;

            // Dialog must be shown on the main thread
            var tcs = new TaskCompletionSource<bool>();
            Dispatcher.RequestMainThreadAction(() =>
            {
                var dialog = new AlertDialog.Builder(activity)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetPositiveButton(okText ?? OkButtonText, (sender, args) => tcs.TrySetResult(true))
                    .Show();

                // Back press or tapping outside also completes the task, so the caller is never
                // left waiting.
                dialog.CancelEvent += (sender, e) => tcs.TrySetResult(false);

                UpdateMessageLayout(dialog);
            });

            await tcs.Task;
        }

        /// <summary>
        /// Show an alert dialog with ok and cancel buttons.
        /// </summary>
        /// <param name="message">The dialog message.</param>
        /// <param name="title">The dialog title.</param>
        /// <returns>Returns true, if ok button tapped, otherwise false.</returns>
        public Task<bool> Confirm(string message, string title = "Question")
        {
            // Passes the current static texts, so they are read at call time rather than bound as
            // defaults.
            return Confirm(message, title, OkButtonText, CancelButtonText);
        }

        /// <summary>
        /// Show an alert dialog with ok and cancel buttons.
        /// </summary>
        /// <param name="message">The dialog message.</param>
        /// <param name="title">The dialog title.</param>
        /// <param name="buttonOk">The ok button title.</param>
        /// <param name="buttonCancel">The cancel button title.</param>
        /// <returns>Returns true, if ok button tapped, otherwise false.</returns>
        public async Task<bool> Confirm(string message, string title = "Question",
            string buttonOk = null, string buttonCancel = null)
        {
            // Get active activity
            var activity = ActivityContext.Current;
            // Returns false, the same as Cancel, when there is no activity to show the dialog on.
            if (activity == null)
                return false;

            // Dialog must be shown on the main thread
            var tcs = new TaskCompletionSource<bool>();
            Dispatcher.RequestMainThreadAction(() =>
            {
                var dialog = new AlertDialog.Builder(activity)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetPositiveButton(buttonOk ?? OkButtonText, (sender, args) => tcs.TrySetResult(true))
                    .SetNegativeButton(buttonCancel ?? CancelButtonText, (sender, args) => tcs.TrySetResult(false))
                    .Show();

                // Dismissing without a button counts as a refusal; TrySetResult ignores any result
                // after the first.
                dialog.CancelEvent += (sender, e) => tcs.TrySetResult(false);

                UpdateMessageLayout(dialog);
            });

            return await tcs.Task;
        }

        public async Task<int> Select(string message, string title, bool isCancel, params string[] buttons)
        {
            throw new NotSupportedException();
        }

        public async Task<int> Select(string title, string cancel, string preferredAction = null, 
            string destructiveAction = null, params string[] buttons)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Must be called after Show, because the message view exists only once the dialog is
        /// built.
        /// </summary>
        private static void UpdateMessageLayout(AlertDialog dialog)
        {
            TextView messageView = (TextView) dialog.FindViewById(global::Android.Resource.Id.Message);
            FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // Adds a 30-pixel horizontal margin on both sides of the message text.
            layoutParams.SetMargins(30, 0, 30, 0);
            messageView.LayoutParameters = layoutParams;
        }
    }
}
