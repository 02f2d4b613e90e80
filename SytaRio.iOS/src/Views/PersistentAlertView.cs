/*
 * Keeps an alert on screen after any button tap except cancel, because only the cancel button's
 * index is passed on to UIAlertView for dismissal.
 */
using System;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class PersistentAlertView : UIAlertView
    {
        public PersistentAlertView(string title, string message, IUIAlertViewDelegate del, string cancelButtonTitle,
            params string[] otherButtons)
            : base(title, message, del, cancelButtonTitle, otherButtons)
        {
        }

        public override void DismissWithClickedButtonIndex(nint index, bool animated)
        {
            if (index == base.CancelButtonIndex)
            {
                base.DismissWithClickedButtonIndex(index, animated);
            }
        }
    }
}
