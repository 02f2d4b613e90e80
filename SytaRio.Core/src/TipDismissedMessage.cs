/*
 * Messenger message naming a tip type, which is fixed when the message is built.
 */
using MvvmCross.Plugin.Messenger;

namespace SytaRio.Core
{
    public class TipDismissedMessage : MvxMessage
    {
        public TipType TipType { get; }

        public TipDismissedMessage(object sender, TipType tipType) : base(sender)
        {
            TipType = tipType;
        }
    }
}
