/*
 * Supplies the localized title and info text for the ticket explanation screen.
 */
using SytaRio.Core.Localization;

namespace SytaRio.Core.ViewModels;

public class HowTicketWorksViewModel : BaseViewModel
{
    public string Title => AppStrings.HowTicketWorksViewTitle;
    public string Info => AppStrings.HowTicketWorksViewInfo;
}
