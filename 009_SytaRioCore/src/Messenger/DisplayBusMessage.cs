using Cirrious.MvvmCross.Plugins.Messenger;
using SytaRio.Core.ServiceLayer.Entities;


namespace SytaRio.Core.Messenger
{
    public class DisplayBusMessage : MvxMessage
    {
        public DisplayBusMessage(object sender)
            : base(sender)
        {
        }

        /// <summary>
        /// Vehicle data for one direction, read by subscribers to this message.
        /// </summary>
        public CurrentVehiclesOnDirection VehiclesOnDirection { get; set; }
    }
}
