using System.Collections.Generic;
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.Entities;

namespace SytaRio.Core
{
	/// <summary>
	/// Carries the service items for a screen to show; subscribers read the list from ServiceItems.
	/// </summary>
	public class DisplayServiceItemsMessage : MvxMessage
	{
		public DisplayServiceItemsMessage(object sender) : base(sender) { }

		public List<ServiceItem> ServiceItems { get; set; }
	}
}
