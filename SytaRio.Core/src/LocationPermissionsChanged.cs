/*
 * Messenger message with no payload, so subscribers learn only the sender.
 */
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.Entities;
using SytaRio.Core.ViewModels;

namespace SytaRio.Core
{
    public class LocationPermissionsChanged : MvxMessage
    {
        public LocationPermissionsChanged(object sender) : base(sender)
        {
        }
    }
}
