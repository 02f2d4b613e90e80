// Stand-in for UserNotifications (.NET for iOS): the notification center keeps its delegate; nothing
// is shown.
using Foundation;
using ObjCRuntime;

namespace UserNotifications
{
    public interface IUNUserNotificationCenterDelegate : INativeObject
    {
    }

    [Flags]
    public enum UNNotificationPresentationOptions : ulong
    {
        None = 0,
        Badge = 1,
        Sound = 2,
        Alert = 4,
    }

    /// <summary>A notification the system delivers; the host makes one to hand to the center's delegate.</summary>
    public class UNNotification : NSObject
    {
    }

    public class UNUserNotificationCenterDelegate : NSObject, IUNUserNotificationCenterDelegate
    {
        /// <summary>Asked how to show a notification that arrives while the app is in the foreground; by default, not at all.</summary>
        public virtual void WillPresentNotification(UNUserNotificationCenter center, UNNotification notification, Action<UNNotificationPresentationOptions> completionHandler)
            => completionHandler(UNNotificationPresentationOptions.None);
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
