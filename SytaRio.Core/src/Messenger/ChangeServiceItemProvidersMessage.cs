/*
 * Messenger message with no payload; the sender is passed to the base class.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace SytaRio.Core.Messenger
{
    public class ChangeServiceItemProvidersMessage : MvxMessage
    {
        public ChangeServiceItemProvidersMessage(object sender)
            : base(sender)
        {
        }
    }
}
