// Stand-in for MessageUI (.NET for iOS): the mail composer keeps the recipients, subject and body it
// was given; whether the device can send mail is what the host sets. The host or a test ends the
// composing (Finish), which raises Finished with the result; no mail is sent.
using Foundation;
using UIKit;

namespace MessageUI
{
    public enum MFMailComposeResult
    {
        Cancelled,
        Saved,
        Sent,
        Failed,
    }

    public class MFComposeResultEventArgs : EventArgs
    {
        public MFComposeResultEventArgs(MFMailComposeViewController controller, MFMailComposeResult result, NSError error)
        {
            Controller = controller;
            Result = result;
            Error = error;
        }

        public MFMailComposeViewController Controller { get; }

        public MFMailComposeResult Result { get; }

        public NSError Error { get; }
    }

    public class MFMailComposeViewController : UINavigationController
    {
        /// <summary>Whether the device has a mail account to send with, as the host sets it.</summary>
        public static bool CanSendMail { get; set; }

        public event EventHandler<MFComposeResultEventArgs> Finished;

        public string[] ToRecipients { get; private set; }

        public string Subject { get; private set; }

        public string MessageBody { get; private set; }

        public bool IsHtml { get; private set; }

        public void SetToRecipients(string[] recipients) => ToRecipients = recipients;

        public void SetSubject(string subject) => Subject = subject;

        public void SetMessageBody(string body, bool isHtml)
        {
            MessageBody = body;
            IsHtml = isHtml;
        }

        /// <summary>Done by the host or a test: the user sends, saves or cancels the mail.</summary>
        public void Finish(MFMailComposeResult result) => Finished?.Invoke(this, new MFComposeResultEventArgs(this, result, null));
    }
}
