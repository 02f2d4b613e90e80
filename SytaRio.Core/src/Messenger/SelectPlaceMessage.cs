/*
 * Carries a chosen search result over the MvvmCross messenger, with IsFrom telling subscribers
 * whether it was picked for the "from" side or the other side.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ServiceLayer.Entities;

namespace SytaRio.Core.Messenger
{
    public class SelectPlaceMessage : MvxMessage
    {
        public SelectPlaceMessage(object sender, SearchResultItemViewModel item, bool isFrom)
            : base(sender)
        {
            Item = item;
            IsFrom = isFrom;
        }

        public SearchResultItemViewModel Item { get; set; }
        public bool IsFrom { get; set; }
    }
}
