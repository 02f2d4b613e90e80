/*
 * Messenger message carrying a route's type, colour and direction variants. All three are set
 * through property setters after construction and stay null until then.
 */
using System.Collections.Generic;
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.Entities;

namespace SytaRio.Core.Messenger
{
    public class DisplayRouteMessage : MvxMessage
    {
        public DisplayRouteMessage(object sender)
            : base(sender)
        {
        }

        public string RouteType { set; get; }

        public string RouteColor { set; get; }

        public List<DirectionVariant> DirectionVariants { set; get; }
    }
}
