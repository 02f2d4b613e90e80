/*
 * Messenger message carrying a list of service items, set after construction. Subscribers read it
 * through the property SeviceItems.
 */
using System.Collections.Generic;
using Cirrious.MvvmCross.Plugins.Messenger;
using SytaRio.Core.ServiceLayer.Entities;


namespace SytaRio.Core.Messenger
{
	public class DisplayServiceItemsMessage : MvxMessage
	{
		public DisplayServiceItemsMessage(object sender)
			: base(sender)
		{
		}

		public List<ServiceItem> SeviceItems { set; get; }
	}
}
