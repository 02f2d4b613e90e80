/*
 * Payload-free message that goes through the MvvmCross messenger and carries only its sender.
 */
namespace SytaRio.Core
{
    using MvvmCross.Plugin.Messenger;
    
    public class ChangeServiceItemProvidersMessage : MvxMessage
    {
        public ChangeServiceItemProvidersMessage(object sender) : base(sender)
        {
        }
    }
}
