/*
 * Messenger message pairing a search result item with one of four actions: see arrivals, show on
 * the map, use as To, or use as From. The constructor takes both, and both remain settable.
 */
using System;
using Cirrious.MvvmCross.Plugins.Messenger;
using SytaRio.Core.ServiceLayer.Entities;
using SytaRio.Core.ViewModels;

namespace SytaRio.Core.Messenger
{
	public class SearchRouteMessage : MvxMessage
	{
        public enum ActionType {
            SeeArrivals,
            ShowOnMap,
            UseAsTo,
            UseAsFrom
        }

        public SearchRouteMessage(object sender, SearchResultItemViewModel item, ActionType actionType)
			: base(sender)
		{
			this.Item = item;
            this.Action = actionType;
		}

		public SearchResultItemViewModel Item { get; set; }

        public ActionType Action { get; set; }
    }
}
