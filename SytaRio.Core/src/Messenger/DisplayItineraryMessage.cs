/*
 * Messenger message that carries one journey item view model to its subscribers; the journey is
 * fixed at construction and only read afterwards.
 */
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.Core.Messenger
{
	public class DisplayItineraryMessage : MvxMessage
	{
		private JourneyItemViewModel _journey;

		public DisplayItineraryMessage(object sender, JourneyItemViewModel journey) : base(sender)
		{
			_journey = journey;
		}

		public JourneyItemViewModel Journey
		{
			get { return _journey; }
		}
	}
}
