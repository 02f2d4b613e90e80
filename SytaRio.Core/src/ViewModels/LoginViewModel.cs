/*
 * Drives the sign-in screen, where Email and Password bind two-way and each change re-evaluates
 * whether Login may run. Login calls LoginService. On success it caches virtual cards and
 * navigates back; on failure it shows an error dialog. Forgot-password and register open web pages
 * in an InitWebViewModel with a localized title.
 */
using MvvmCross;
using MvvmCross.Commands;
using System.Threading.Tasks;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;

namespace SytaRio.Core.ViewModels;

public class LoginViewModel : BaseViewModel
{
    private bool _isLoggingIn;
    private string? _email;
    private string? _password;
    public string Title => string.Empty;
    public string TitleLabel => AppStrings.LoginViewTitle;
    public string LoginLabel => AppStrings.LoginViewLoginLabel;
    public string RegisterLabel => AppStrings.LoginViewRegisterLabel;
    public string SignInTitle => AppStrings.LoginViewSignIn;
    public string ForgotPasswordTitle => AppStrings.LoginViewForgotPassword;
    public string RegisterTitle => AppStrings.LoginViewRegister;
    public MvxAsyncCommand Login { get; }
    public MvxAsyncCommand ForgotPassword { get; }
    public MvxAsyncCommand Register { get; }
    /// <summary>
    /// Bindable busy flag that is true only while OnLogin is running.
    /// </summary>
    public bool IsLoggingIn { get => _isLoggingIn; private set => SetProperty(ref _isLoggingIn, value); }
    /// <summary>
    /// Raising CanExecuteChanged keeps the Login button in step with CanLogin as the user types.
    /// </summary>
    public string? Email { get => _email; set { SetProperty(ref _email, value); Login.RaiseCanExecuteChanged(); } }
    public string? Password { get => _password; set { SetProperty(ref _password, value); Login.RaiseCanExecuteChanged(); } }
    public LoginViewModel()
    {
        Login = new MvxAsyncCommand(OnLogin, CanLogin);
        // These two commands may start again while an earlier run is still pending.
        ForgotPassword = new MvxAsyncCommand(OnForgotPassword, allowConcurrentExecutions: true);
        Register = new MvxAsyncCommand(OnRegister, allowConcurrentExecutions: true);
    }
    private bool CanLogin()
    {
        return !string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(Password);
    }
    /// <summary>
    /// IsLoggingIn stops a second run that starts before the first one finishes.
    /// </summary>
    private async Task OnLogin()
    {
        if (IsLoggingIn)
        {
            return;
        }
        IsLoggingIn = true;
        try
        {
            if (!await LoginService.Login(Email, Password))
            {
                await DialogService.Show(AppStrings.LoginViewLoginError, "Information", "OK");
            }
            else
            {
                // Caching finishes before navigating back, so the screen closes only after the
                // cards are cached.
                await Mvx.IoCProvider.Resolve<IBarcodeService>().CacheVirtualCards();
                if (NavigateBack.CanExecute())
                {
                    await NavigateBack.ExecuteAsync();
                }
            }
        }
        finally
        {
            // Also when something above throws, so a later login can start.
            IsLoggingIn = false;
        }
    }
    private async Task OnForgotPassword()
    {
        await this.ShowViewModel<InitWebViewModel>(new InitBaseViewModel.Parameter
        {
            Url = SytaRio.Core.Common.Constants.Init.ForgotPasswordUrl,
            Title = AppStrings.WebBrowserViewForgotPassword
        });
    }
    private async Task OnRegister()
    {
        await this.ShowViewModel<InitWebViewModel>(new InitBaseViewModel.Parameter
        {
            Url = SytaRio.Core.Common.Constants.Init.RegisterAccountUrl,
            Title = AppStrings.WebBrowserViewRegister
        });
    }
}
