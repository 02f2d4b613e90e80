/*
 * Shows the tutorial and, when it is finished, records in settings that it was shown before
 * leaving. Init decides how it leaves: started at app launch it navigates to HomeViewModel while
 * clearing the stack, otherwise it just closes.
 */
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using SytaRio.Core.Extensions;

namespace SytaRio.Core.ViewModels
{
    public class TutorialViewModel : BaseViewModel
    {
        bool _appStart;
        ISettingsService<AppSettings> _settingsService;

        public TutorialViewModel(ISettingsService<AppSettings> settingsService)
        {
            _settingsService = settingsService;

            FinishTutorial = new MvxCommand(OnFinishTutorial);
        }

        public MvxCommand FinishTutorial { get; set; }

        /// <summary>
        /// appStart defaults to false, so a caller that does not pass it gets the closing
        /// behaviour.
        /// </summary>
        public void Init(bool appStart = false)
        {
            _appStart = appStart;
        }

        void OnFinishTutorial()
        {
            _settingsService.Settings.TutorialWasShown = true;
            _settingsService.Save();

            if (_appStart)
            {
                NavigationService.NavigateAndClearStack<HomeViewModel>(null);
            }
            else
            {
                NavigationService.Close(this);
            }
        }




    }
}
