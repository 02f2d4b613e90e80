/*
 * Concrete web-page view model that adds nothing to InitBaseViewModel.
 */
namespace SytaRio.Core.ViewModels;

public class InitWebViewModel : InitBaseViewModel
{
}
