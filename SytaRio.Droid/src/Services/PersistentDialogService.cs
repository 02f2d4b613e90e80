/*
 * Shows one modal selection dialog at a time and reports each button or list-item press to a
 * caller callback as (index, isCancel). Select builds either a plain alert with at most two
 * buttons or a list dialog, and shows it on the main thread. It returns only when the dialog is
 * dismissed. Clicks reach this object's own listeners, which are attached once the dialog is
 * shown. A press leaves the dialog open unless it is the Cancel button or CloseSelect is called.
 * The fields hold the state of the dialog currently open.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using ALVETRA.Xamarin.Android.Services;
using MvvmCross;
using MvvmCross.Base;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;

namespace SytaRio.Droid.Services;

public class PersistentDialogService : Java.Lang.Object, IPersistentDialogService, View.IOnClickListener, AdapterView.IOnItemClickListener
{
    /// <summary>
    /// The dispatcher is resolved when the service is constructed, so the MvvmCross container must
    /// be ready by then.
    /// </summary>
    private readonly IMvxMainThreadAsyncDispatcher _dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
    private bool _canCancelAlert;
    private string[] _buttons;
    private AlertDialog _persistentAlert;
    private TaskCompletionSource _alertCompletionSource;
    private Func<int, bool, Task> _buttonClicked;

    public async Task Select(string message, string title, bool isCancel, Func<int, bool, Task> buttonClicked, params string[] buttons)
    {
        // A second Select while a dialog is open returns at once. It shows nothing, does not wait,
        // and its callback is never called.
        if (_persistentAlert != null)
        {
            return;
        }
        
        _canCancelAlert = isCancel;

        _buttonClicked = buttonClicked;

        _buttons = buttons;

        // The dialog is attached to whichever activity is on top when Select is called.
        var currentTopActivity = Mvx.IoCProvider.Resolve<MvvmCross.Platforms.Android.IMvxAndroidCurrentTopActivity>();
        var context = currentTopActivity.Activity;
        
        // Only DismissEvent completes this source, so the final await lasts for the dialog's whole
        // lifetime.
        _alertCompletionSource = new TaskCompletionSource();
        
        await _dispatcher.ExecuteOnMainThreadAsync(() =>
        {
            var alertBuilder = new AlertDialog.Builder(context, Resource.Style.SelectDialogAnimation);
            
            // A plain alert is used when the buttons fit: one caller button plus Cancel, or up to
            // two without Cancel. For example, isCancel with ["Yes","No"] goes to the list branch
            // instead.
            if ((isCancel && buttons.Length <= 1) || (!isCancel && buttons.Length <= 2))
            {
                alertBuilder.SetTitle(title);

                alertBuilder.SetMessage(message);

                if (isCancel)
                {
                    // Null handlers only create the buttons; their clicks are wired in the show
                    // listener.
                    alertBuilder.SetNegativeButton(AppStrings.Cancel, (EventHandler<DialogClickEventArgs>) null);
                    
                    if (buttons.Length > 0)
                    {
                        alertBuilder.SetPositiveButton(buttons[0], (EventHandler<DialogClickEventArgs>) null);
                    }
                }
                else
                {
                    if (buttons.Length > 0)
                    {
                        // Without Cancel, the first caller button takes the negative slot. OnClick
                        // finds it by its label, so it still reports index 0.
                        alertBuilder.SetNegativeButton(buttons[0], (EventHandler<DialogClickEventArgs>)null);
                    }
                    
                    if (buttons.Length > 1)
                    {
                        alertBuilder.SetPositiveButton(buttons[1], (EventHandler<DialogClickEventArgs>)null);
                    }
                }
            }
            else
            {
                // In list mode the message, when present, replaces the title.
                alertBuilder.SetTitle(string.IsNullOrEmpty(message) ? title : message);
                
                var adapter = new MaterialDialogAdapter(context, Resource.Layout.dlg_list_item_material, buttons.ToList());

                alertBuilder.SetAdapter(adapter, (EventHandler<DialogClickEventArgs>) null);

                if (isCancel)
                {
                    alertBuilder.SetNegativeButton(AppStrings.Cancel, (EventHandler<DialogClickEventArgs>) null);
                }
            }

            _persistentAlert = alertBuilder.Create();

            // The back button and outside taps can't close the dialog; only Cancel, CloseSelect or
            // another dismiss call can.
            _persistentAlert.SetCancelable(false);

            _persistentAlert.SetCanceledOnTouchOutside(false);

            // Button listeners are attached in OnShow because GetButton returns the buttons only
            // once the dialog is shown.
            _persistentAlert.SetOnShowListener(new PersistentDialogInterfaceOnShowListener(this));

            if (_persistentAlert.ListView != null)
            {
                // Replacing the list's item listener keeps the dialog from closing on a tap and
                // sends the tap to OnItemClick instead.
                _persistentAlert.ListView.OnItemClickListener = this;
            }
            // Dismissal completes the pending Select and clears the field, so the next Select can
            // open a new dialog.
            _persistentAlert.DismissEvent += (sender, e) =>
            {
                _alertCompletionSource.TrySetResult();
                _persistentAlert = null;
            };

            _persistentAlert.Show();
            
        }, true);
        
        await _alertCompletionSource.Task;
    }

    public Task CloseSelect()
    {
        if (_persistentAlert != null)
        {
            // Dismiss raises DismissEvent, which completes Select's task and clears the field.
            _persistentAlert.Dismiss();
        }

        return Task.CompletedTask;
    }

    public void OnClick(View v)
    {
        if (v is Button button)
        {
            // The index is found by label text. Cancel, which is not in _buttons, gives -1, and
            // duplicate labels all report the first match.
            var position = Array.IndexOf(_buttons, button.Text);
            
            // The callback is queued on the main thread and not awaited, so the close below can
            // run before it finishes.
            _dispatcher.ExecuteOnMainThreadAsync(async () =>
            {
                await _buttonClicked(position, _canCancelAlert);
            });

            // Only a press whose label is not among the caller's buttons, such as Cancel, closes
            // the dialog. Other buttons leave it open for the callback to handle.
            if (position < 0)
            {
                CloseSelect();
            }
        }
    }

    public void OnItemClick(AdapterView parent, View view, int position, long id)
    {
        // The position is the row index in the adapter, which was built from buttons.ToList().
        _dispatcher.ExecuteOnMainThreadAsync(async () => await _buttonClicked(position, _canCancelAlert));
    }

    /// <summary>
    /// Hooks the dialog's positive and negative buttons to the outer service's OnClick once the
    /// dialog appears.
    /// </summary>
    public class PersistentDialogInterfaceOnShowListener : Java.Lang.Object, IDialogInterfaceOnShowListener
    {
        private readonly View.IOnClickListener _clickListener;

        public PersistentDialogInterfaceOnShowListener(View.IOnClickListener clickListener)
        {
            _clickListener = clickListener;
        }

        public void OnShow(IDialogInterface dialog)
        {
            var alertDialog = (AlertDialog)dialog;
            // Both slots are hooked even when Select filled only one of them.
            alertDialog.GetButton((int)DialogButtonType.Negative).SetOnClickListener(_clickListener);
            alertDialog.GetButton((int)DialogButtonType.Positive).SetOnClickListener(_clickListener);
        }
    }
}
