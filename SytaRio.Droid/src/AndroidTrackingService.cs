/*
 * Connects the shared tracking logic to Android. The overridden start and stop hooks launch or
 * stop the two platform services through the application context. Recent-stop monitoring is
 * reported as unsupported, and its hooks only log. Alerts reach the user as system notifications
 * and vibrations. ShowOutOfAppNotification builds a notification whose buttons send broadcasts to
 * NotificationsActionsBroadcastReceiver, using the extra keys and request codes that the receiver
 * reads back, so the two classes must change together.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using MvvmCross;
using MvvmCross.Platforms.Android;
using SytaRio.Core;
using SytaRio.Core.Localization;
using SytaRio.Droid;
using SytaRio.Droid.Views;
namespace SytaRio.Droid;
public class AndroidTrackingService : TrackingService
{
    /// <summary>
    /// Both flags are fixed at false, so the shared code sees neither recent-stop tracking nor
    /// background location as available on this platform.
    /// </summary>
    public override bool IsPlatformForRecentStopTrackingSupported => false;
    public override bool IsBackgroundLocationGranted => false;
    protected override void StartItineraryTrackingService()
    {
        var context = Application.Context;
        context.StartService(new Intent(context, typeof(ItineraryTrackingService)));
        Log($"[{nameof(StartItineraryTrackingService)}]");
    }
    protected override void StopItineraryTrackingService()
    {
        var context = Application.Context;
        context.StopService(new Intent(context, typeof(ItineraryTrackingService)));
        Log($"[{nameof(StopItineraryTrackingService)}]");
    }
    protected override void StartBusStopTrackingService()
    {
        var context = Application.Context;
        context.StartService(new Intent(context, typeof(BusStopTrackingService)));
        Log($"[{nameof(StartBusStopTrackingService)}]");
    }
    protected override void StopBusStopTrackingService()
    {
        var context = Application.Context;
        context.StopService(new Intent(context, typeof(BusStopTrackingService)));
        Log($"[{nameof(StopBusStopTrackingService)}]");
    }
    /// <summary>
    /// Only logs, whatever force is, and starts no service; this matches
    /// IsPlatformForRecentStopTrackingSupported being false.
    /// </summary>
    protected override void RestartRecentStopsMonitoringService(bool force)
    {
        Log("Return. Background Vibration (Recent Stops Monitoring) disabled on Android 14 (API level 34) or later");
    }
    protected override void StopRecentStopsTrackingService()
    {
        Log("Return. Background Vibration (Recent Stops Monitoring) disabled on Android 14 (API level 34) or later");
    }
    protected override void ShowOutOfAppNotification(SytaRio.Core.Notification data)
    {
        Log("Show out-of-app notification");
        // A null payload ends the call after logging, so nothing is posted.
        if (data == null)
        {
            Log("ShowOutOfAppNotification data NULL");
            return;
        }
        var context = Mvx.IoCProvider.Resolve<IMvxAndroidGlobals>().ApplicationContext;
        var notificationManager = (NotificationManager)context!.GetSystemService(Context.NotificationService)!;
        var notificationIntent = new Intent(context, typeof(HomeView));
        notificationIntent.AddFlags(ActivityFlags.ClearTask);
        var contentIntent = PendingIntent.GetActivity(context, 0, notificationIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
        var dismissIntent = new Intent(context, typeof(NotificationsActionsBroadcastReceiver));
        dismissIntent.PutExtra(NotificationsActionsBroadcastReceiver.RequestCodeKey,NotificationsActionsBroadcastReceiver.CodeDismiss);
        // The dismiss broadcast uses request code 0 and the review broadcast below uses 1.
        // PendingIntent matching ignores extras, so if both used the same code, UpdateCurrent
        // would overwrite one button's extras with the other's.
        var dismissPendingIntent = PendingIntent.GetBroadcast(context, 0, dismissIntent,PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
        var style = new Android.App.Notification.BigTextStyle().BigText(data.Message);
        // The channel is registered before each notification is built, so the builder always names
        // a channel that exists.
        var channelId = GetChannelId(notificationManager);
        var builder = new Android.App.Notification.Builder(context, channelId)
            .SetDefaults(NotificationDefaults.Sound | NotificationDefaults.Vibrate)
            .SetAutoCancel(true)
            .SetSmallIcon(Resource.Drawable.logo)
            .SetStyle(style)
            .SetContentText(data.Message)
            .SetContentTitle(data.Title)
            .SetContentIntent(contentIntent)
            .AddAction(new Android.App.Notification.Action(0, AppStrings.Dismiss, dismissPendingIntent));
        // The review-arrivals button is added only when the payload carries a stop schedule. Its
        // stop, route and cardinal extras are what the receiver reads back.
        if (data.StopSchedule is not null)
        {
            var actionIntent = new Intent(context, typeof(NotificationsActionsBroadcastReceiver));
            actionIntent.PutExtra(NotificationsActionsBroadcastReceiver.DataStopIdKey, data.StopSchedule.StopId);
            actionIntent.PutExtra(NotificationsActionsBroadcastReceiver.DataRouteIdKey, data.StopSchedule.RouteId);
            actionIntent.PutExtra(NotificationsActionsBroadcastReceiver.DataCardinalKey, data.StopSchedule.Cardinal);
            actionIntent.PutExtra(NotificationsActionsBroadcastReceiver.RequestCodeKey,NotificationsActionsBroadcastReceiver.CodeReviewArrivals);
            var actionPendingIntent = PendingIntent.GetBroadcast(context,1, actionIntent,PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
            builder.AddAction(new Android.App.Notification.Action(0, AppStrings.TrackingReviewArrivals, actionPendingIntent));
        }

        var notification = builder.Build();
        // The notification id is always 0, so each new notification replaces the one still shown.
        notificationManager.Notify(0, notification);
    }
    protected override async Task Vibrate(VibrationType vibration)
    {
        Log($"[{nameof(Vibrate)}] vibration: {vibration}");
        var vibrator = (Vibrator?)Application.Context.GetSystemService(Context.VibratorService);
        // SlowPulse and FasterPulse are handled alike: a 400 ms buzz followed by a 400 ms wait.
        // Any other value neither vibrates nor waits.
        switch (vibration)
        {
            case VibrationType.SlowPulse:
            case VibrationType.FasterPulse:
                vibrator!.Vibrate(400);
                await Task.Delay(400);
                break;
            case VibrationType.FinalPulse:
                // The first entry is the delay before starting, and the entries after it alternate
                // on and off. 200 + 7 × 400 = 3000 ms, which the three-second delay below matches.
                // The -1 plays the pattern once without repeating.
                var pattern = new long[] { 200L, 400L, 400L, 400L, 400L, 400L, 400L, 400L };
                vibrator!.Vibrate(pattern, -1);
                await Task.Delay(3 * 1000);
                break;
        }
    }
    public override void SetupNotificationSettings()
    {
        // Not supported on Android
    }
    /// <summary>
    /// Uses the class name as the channel id and registers the channel with default importance,
    /// blue light and private lock-screen visibility before returning that id.
    /// </summary>
    private string GetChannelId(NotificationManager notificationManager)
    {
        var channel = new NotificationChannel(nameof(AndroidTrackingService), "Notifications",
            NotificationImportance.Default)
        {
            LightColor = (int)Color.Blue,
            LockscreenVisibility = NotificationVisibility.Private
        };
        notificationManager.CreateNotificationChannel(channel);
        return nameof(AndroidTrackingService);
    }
} // end of service
