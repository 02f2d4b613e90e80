/*
 * On iOS, when no mail account can send, the MailService hook tells the user through
 * IDialogService to configure one.
 */
using ALVETRA.Xamarin.Core.Services.Interfaces;
using ALVETRA.Xamarin.iOS;
using MvvmCross;

namespace SytaRio.iOS
{
    public class iOSMailService : MailService
    {
        protected override void CantSendMail()
        {
            var dialogService = Mvx.IoCProvider.Resolve<IDialogService>();
            dialogService.Show("Please configure at least one mail account to send emails", "Information", "OK");
        }
    }
}
