/*
 * Receives the broadcasts sent by the tracking notification's action buttons, reading the request
 * code and stop data under the keys the posting code writes. Dismiss only logs. Review arrivals
 * hands the stop, route and cardinal to the resolved ITrackingService.
 */
using Android.App;
using Android.Content;
using Microsoft.Extensions.Logging;
using MvvmCross;
using SytaRio.Core;
namespace SytaRio.Droid;
[BroadcastReceiver(Exported = false)]
public class NotificationsActionsBroadcastReceiver : BroadcastReceiver
{
    public static readonly string RequestCodeKey = "REQUEST_CODE_KEY";
    public static readonly string DataStopIdKey = "DATA_STOP_ID";
    public static readonly string DataRouteIdKey = "DATA_ROUTE_ID";
    public static readonly string DataCardinalKey = "DATA_CARDINAL";
    public const int CodeDismiss = 0;
    public const int CodeReviewArrivals = 1;
    protected ILogger Logger { get; } = Mvx.IoCProvider!.Resolve<ILogger<NotificationsActionsBroadcastReceiver>>();
    public override void OnReceive(Context? context, Intent? intent)
    {
        var notificationManager = (NotificationManager?)context!.GetSystemService(Context.NotificationService);
        // All of the app's notifications are cancelled first, so pressing either button clears the
        // notification whatever the request code.
        notificationManager!.CancelAll();
        
        // A missing request code falls back to CodeDismiss.
        var requestCode = intent.GetIntExtra(RequestCodeKey, CodeDismiss);
        switch (requestCode)
        {
            case CodeDismiss:
                Logger.LogTrace("CodeDismiss: {0}", requestCode);
                break;
            case CodeReviewArrivals:
                var stopId = intent.GetStringExtra(DataStopIdKey);
                var routeId = intent.GetStringExtra(DataRouteIdKey);
                var cardinal = intent.GetStringExtra(DataCardinalKey);
                Logger.LogTrace("CodeReviewArrivals: {0}; StopId: {1}", requestCode,stopId);
                // Without a non-blank stop id nothing is reviewed. A null route or cardinal is
                // passed on as it is.
                if (!string.IsNullOrWhiteSpace(stopId))
                {
                    var trackingService = Mvx.IoCProvider!.Resolve<ITrackingService>();
                    trackingService.ReviewArrivalsFromSystemNotification(stopId, routeId,cardinal,false);
                }
                break;
        }
    }
}
