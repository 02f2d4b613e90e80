/*
 * Starts the app by running the security checks, clearing all view model state held by
 * BaseViewModel, and then opening the tab view as the only page on the navigation stack.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;
using SytaRio.Core.Extensions;
using SytaRio.Core.Helpers;
using SytaRio.Core.ViewModels;

namespace SytaRio.Core
{
    public class AppStart : MvxAppStart
    {
        readonly IMvxNavigationService _navigationService;

        public AppStart(IMvxApplication application, IMvxNavigationService navigationService)
            : base(application, navigationService)
        {
            _navigationService = navigationService;

        }

        /// <summary>
        /// The checks and the state reset finish before navigation begins, so the tab view starts
        /// without state kept by earlier view models.
        /// </summary>
        protected override async Task NavigateToFirstViewModel(object? hint = null)
        {
            SecurityHelper.RunSecurityChecks();

            BaseViewModel.ClearAllStates();

            await _navigationService.NavigateAndClearStack<TabsViewModel>(animated: true);
        }
    }
}
