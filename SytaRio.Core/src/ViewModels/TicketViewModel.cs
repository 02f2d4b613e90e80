/*
 * Backs a fixed ticket screen in the init flow, with titles from localized strings and URLs from
 * the init constants. Its three commands open the login view, open the registration page in the
 * in-app web view, or open the fare info page through the web navigator service with the app
 * language appended.
 */
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using SytaRio.Core.Common;
using SytaRio.Core.Localization;
using ALVETRA.Xamarin.Core.Services.Interfaces;

namespace SytaRio.Core.ViewModels;

public class TicketViewModel : InitBaseViewModel
{
    /// <summary>
    /// The page that ShowInfo opens after OnOpenUrl appends the language parameter.
    /// </summary>
    public const string InfoUrl = "https://www.transitagency.example/fares/all-about-fares#modal_09d3250e-31c5-48ba-a23a-b651503943c2";

    private readonly IWebNavigatorService _webService;

    public string Title => AppStrings.TicketViewTitle;

    public string WelcomeTitle => AppStrings.TicketViewWelcomeTitle;

    public string WelcomeLabel => AppStrings.TicketViewWelcomeLabel;

    public string FareCardUrl => Constants.Init.FareUrl;

    public string URpassUrl => Constants.Init.URpassUrl;

    public string SignInTitle => AppStrings.TicketViewSignIn;

    public string RegisterTitle => AppStrings.TicketViewRegister;

    public string ShowInfoTitle => AppStrings.TicketViewShowInfo;

    public MvxAsyncCommand SignIn { get; }
    public MvxAsyncCommand Register { get; }
    public MvxAsyncCommand ShowInfo { get; }

    public TicketViewModel()
    {
        _webService = Mvx.IoCProvider!.Resolve<IWebNavigatorService>();
        // Replaced by a command that can never execute, so this screen cannot be closed that way;
        // back navigation goes through NavigateInitBack.
        CloseCommand = new MvxAsyncCommand(
            async () => { }, 
            () => false
        );
        // The third argument allows concurrent executions, so a command can run again while an
        // earlier run is still pending.
        SignIn = new MvxAsyncCommand(OnSignIn, null, true);
        Register = new MvxAsyncCommand(OnRegister, null, true);
        ShowInfo = new MvxAsyncCommand(OnShowInfo, null, true);
    }

    protected override async Task OnNavigateBack()
    {
        await NavigateInitBack();
    }

    private async Task OnSignIn()
    {
        await ShowViewModel<LoginViewModel>();
    }

    private async Task OnRegister()
    {
        // Carries the registration URL and the localized page title to the web view.
        var parameter = new Parameter
        {
            Url = Constants.Init.RegisterAccountUrl,
            Title = AppStrings.WebBrowserViewRegister
        };

        await ShowViewModel<InitWebViewModel>(parameter);
    }

    private async Task OnShowInfo()
    {
        await OnOpenUrl(InfoUrl);
    }

    private async Task OnOpenUrl(string targetUrl)
    {
        // The language parameter is added before navigating, so the page opens in the app's
        // current language.
        var urlWithLangParameter = CultureManager.AppendLanguageParameterToUrl(targetUrl);
        await _webService.Navigate(urlWithLangParameter);
    }
}
