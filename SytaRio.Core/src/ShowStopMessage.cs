/*
 * Messenger message carrying stop details, held in a public field rather than a property.
 */
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.Entities;

namespace SytaRio.Core
{
    public class ShowStopMessage : MvxMessage
    {
        public StopDetails StopDetails;

        public ShowStopMessage(object sender, StopDetails stopDetails) : base(sender)
        {
            StopDetails = stopDetails;
        }
    }
}
