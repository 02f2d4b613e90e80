/*
 * Gives schedule view models a shared API service and a loading guard. LoadData runs an action
 * inside a "ScheduleLoad" job scope, raising IsLoading when the scope starts and after it ends,
 * and passes any exception to the error helper.
 */
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using MvvmCross;
using SytaRio.Core.Services;

namespace SytaRio.Core.ViewModels
{
    public class ScheduleBaseViewModel : BaseViewModel
    {
        #region Observable Properties

        #region Public

        public bool IsLoading => JobsScope.IsJobActive("ScheduleLoad");
        #endregion

        protected async Task LoadData(Func<Task> action)
        {
            // A second call while a load is active returns without running its action.
            if (IsLoading) return;

            try
            {
                using (new TracedJobsScope("ScheduleLoad"))
                {
                    await RaisePropertyChanged(() => IsLoading);
                    await action();
                }

                // Raised again after the scope is disposed, so bindings re-read IsLoading.
                await RaisePropertyChanged(() => IsLoading);
            }
            catch (Exception e)
            {
                // Errors are handled here rather than rethrown, and IsLoading is still refreshed.
                ActionHelper.HandleError(e);
                await RaisePropertyChanged(() => IsLoading);
            }
        }

        #endregion
        protected readonly ISytaRioApiService _apiService = Mvx.IoCProvider.Resolve<ISytaRioApiService>();

        public ScheduleBaseViewModel()
        {
        }
    }
}
