/*
 * Two messenger messages with no payload, one for itinerary tracking and one for bus stop
 * tracking, told apart only by their type.
 */
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.Entities;

namespace SytaRio.Core
{
    public class ItineraryTrackingUpdatedMessage : MvxMessage
    {
        public ItineraryTrackingUpdatedMessage(object sender) : base(sender)
        {
        }
    }
    public class BusStopTrackingUpdatedMessage : MvxMessage
    {
        public BusStopTrackingUpdatedMessage(object sender) : base(sender)
        {
        }
    }
}
