/*
 * Sign-in screen whose loading indicator follows the view model's IsLoggingIn flag through the
 * Visibility converter. Pressing the keyboard's Done key in the password field starts the Login
 * command, provided the command can run.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using CheeseBind;
using Google.Android.Material.TextField;
using SytaRio.Core.ViewModels;
using SytaRio.Droid.Binding;
using static Android.Views.View;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace SytaRio.Droid.Views;

public class LoginView : BaseActivity<LoginViewModel>, TextView.IOnEditorActionListener
{
    protected override bool HasLoadingIndicator => true;

    protected override bool LoadingIndicatorHasShadow => true;

    [BindView(Resource.Id.toolbar)]
    Toolbar _toolbar;

    [BindView(Resource.Id.password)]
    TextInputEditText _passwordEditText;

    [BindView(Resource.Id.signInButton)]
    Button _signInButton;

    protected override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);

        SetContentView(Resource.Layout.login_view);
        Cheeseknife.Bind(this);

        SetToolbar();

        // This activity is the password field's editor-action listener, which routes Done presses
        // to OnEditorAction.
        _passwordEditText.SetOnEditorActionListener(this);

        var bindingSet = this.CreateBindingSet<LoginView, LoginViewModel>();
        bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title).OneTime();
        bindingSet.Bind(LoadingIndicator).For(v => v.Visibility).To(vm => vm.IsLoggingIn).WithConversion("Visibility").OneWay();
        bindingSet.Apply();
    }

    void SetToolbar()
    {
        SetSupportActionBar(_toolbar);
        SupportActionBar.SetDisplayHomeAsUpEnabled(true);
    }

    //Hides the soft keyboard
    public void HideKeyboard()
    {
        // When no view has focus there is no window token to use, so nothing happens.
        View view = CurrentFocus;

        if(view != null)
        {
            (GetSystemService(InputMethodService) as InputMethodManager).HideSoftInputFromWindow(view.WindowToken, 0);
            view.ClearFocus();
        }
    }

    // Fires keyboard's DONE button click event
    public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
    {
        var handled = false;

        // Done is reported as handled even when Login cannot run, so the keyboard's default Done
        // behaviour is suppressed.
        if (actionId == ImeAction.Done)
        {
            handled = true;

            if (ViewModel.Login.CanExecute())
            {
                // Focus moves to the sign-in button before the keyboard is hidden, so the view
                // that HideKeyboard finds and clears is the button, not the password field.
                _signInButton.RequestFocus();
                HideKeyboard();
                ViewModel.Login.Execute();
            }
        }
        return handled;
    }
}
