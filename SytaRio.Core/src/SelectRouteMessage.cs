/*
 * Messenger message naming a route to select, with an optional preferred direction.
 */
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.Core
{
    public class SelectRouteMessage : MvxMessage
    {
        public RouteInfoItemViewModel Route { get; set; }
        public DirectionInfoItemViewModel? PreferredDirection { get; set; }

        public SelectRouteMessage(object sender, RouteInfoItemViewModel route) : base(sender)
        {
            Route = route;
        }

        /// <summary>
        /// The route is taken from the direction's RouteReference, so both fields start out
        /// consistent.
        /// </summary>
        public SelectRouteMessage(object sender, DirectionInfoItemViewModel preferredDirection) : this(sender, preferredDirection.RouteReference)
        {
            PreferredDirection = preferredDirection;
        }
    }
}
