/*
 * Messenger payload asking subscribers to show one stop; RecentStopsViewModel publishes it when a
 * recent stop is picked for the map.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace SytaRio.Core.Messenger
{
    public class ShowStopMessage : MvxMessage
    {
        public ShowStopMessage(object sender, StopDetails stopDetails)
            : base(sender)
        {
            StopDetails = stopDetails;
        }

        public StopDetails StopDetails;
    }
}
