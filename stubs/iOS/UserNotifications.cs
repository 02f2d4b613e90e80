// Stand-in for UserNotifications (.NET for iOS): the notification center keeps its delegate; nothing
// is shown.
using Foundation;
using ObjCRuntime;

namespace UserNotifications
{
    public interface IUNUserNotificationCenterDelegate : INativeObject
    {
    }

    public class UNUserNotificationCenterDelegate : NSObject, IUNUserNotificationCenterDelegate
    {
    }

    public class UNUserNotificationCenter : NSObject
    {
        public static UNUserNotificationCenter Current { get; } = new UNUserNotificationCenter();

        public IUNUserNotificationCenterDelegate Delegate { get; set; }

        /// <summary>Removes the notifications shown in the notification centre; none is shown here.</summary>
        public void RemoveAllDeliveredNotifications()
        {
        }
    }
}
