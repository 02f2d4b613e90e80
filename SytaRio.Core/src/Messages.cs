/*
 * Defines MvvmCross messenger messages: a bare journey signal, a nearby routes count, a chosen
 * search result with its IsFrom flag, and whether a direction is set.
 */
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.ViewModels;

namespace SytaRio.Core
{
    public class ShowJourneyMessage : MvxMessage
    {
        public ShowJourneyMessage(object sender)
            : base(sender)
        { }
    }

    public class RoutesNearbyUpdatedMessage : MvxMessage
    {
        public int RoutesCount { get; set; }

        public RoutesNearbyUpdatedMessage(object sender)
           : base(sender)
        { }
    }

    public class SelectPlaceMessage : MvxMessage
    {
        public SearchResultItemViewModel Item { get; set; }
        public bool IsFrom { get; set; }

        public SelectPlaceMessage(object sender, SearchResultItemViewModel item, bool isFrom)
            : base(sender)
        {
            Item = item;
            IsFrom = isFrom;
        }
    }

    public class DirectionSetMessage : MvxMessage
    {
        /// <summary>
        /// Read-only and set once by the constructor, unlike the settable properties of the other
        /// messages.
        /// </summary>
        public bool IsDirectionSet { get; }

        public DirectionSetMessage(object sender, bool isDirectionSet) : base(sender)
        {
            IsDirectionSet = isDirectionSet;
        }
    }
}
