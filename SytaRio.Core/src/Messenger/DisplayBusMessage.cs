/*
 * Messenger message carrying vehicles on a direction. The payload is set after construction and
 * stays null until then.
 */
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.Entities;


namespace SytaRio.Core.Messenger
{
    public class DisplayBusMessage : MvxMessage
    {
        public DisplayBusMessage(object sender)
            : base(sender)
        {
        }

        public VehiclesOnDirection VehiclesOnDirection { get; set; }
    }
}
