using System.Collections.Generic;
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.Entities;

namespace SytaRio.iOS
{
    /// <summary>
    /// The stops to show as dots on the home map.
    /// </summary>
    public class DisplayStopMessage : MvxMessage
    {
        public DisplayStopMessage(object sender, List<Stop> stops) : base(sender)
        {
            Stops = stops;
        }

        public List<Stop> Stops { get; }
    }

    /// <summary>
    /// The fare card sellers to show as markers on the home map.
    /// </summary>
    public class DisplayFareCardsMessage : MvxMessage
    {
        public DisplayFareCardsMessage(object sender, List<FareCard> fareCards) : base(sender)
        {
            FareCards = fareCards;
        }

        public List<FareCard> FareCards { get; }
    }
}
