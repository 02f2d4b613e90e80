// Stand-in for Microsoft.Maui.ApplicationModel (Microsoft.Maui.Essentials): the app's version, the
// runtime permissions and the current Android activity. The answers are the ones the device player
// (a host or a test) hands in; nothing is asked of a real device.
using System.Collections.Concurrent;

namespace Microsoft.Maui.ApplicationModel
{
    public interface IAppInfo
    {
        string VersionString { get; }
    }

    public static class AppInfo
    {
        public static IAppInfo Current { get; private set; }

        public static void SetCurrent(IAppInfo implementation) => Current = implementation;
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Granted
    }

    /// <summary>
    /// Each permission has the status the device player set, Unknown (never asked) until then.
    /// Asking for an Unknown one gives what the device player says the user answers; a permission
    /// already granted or denied is not asked again.
    /// </summary>
    public static class Permissions
    {
        private static readonly ConcurrentDictionary<Type, PermissionStatus> Statuses = new();
        private static readonly ConcurrentDictionary<Type, PermissionStatus> Answers = new();

        public static void SetStatus<TPermission>(PermissionStatus status) => Statuses[typeof(TPermission)] = status;

        public static void SetAnswer<TPermission>(PermissionStatus answer) => Answers[typeof(TPermission)] = answer;

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
        {
            Statuses.TryGetValue(typeof(TPermission), out var status);
            return Task.FromResult(status);
        }

        public static Task<PermissionStatus> RequestAsync<TPermission>()
        {
            Statuses.TryGetValue(typeof(TPermission), out var status);
            if (status == PermissionStatus.Unknown && Answers.TryGetValue(typeof(TPermission), out var answer))
            {
                Statuses[typeof(TPermission)] = status = answer;
            }

            return Task.FromResult(status);
        }

        public class LocationWhenInUse
        {
        }

        public class PostNotifications
        {
        }

        public class Bluetooth
        {
        }
    }

    public static class Platform
    {
        /// <summary>The activity in front, as the host sets it; null when it has set none.</summary>
        public static global::Android.App.Activity CurrentActivity { get; set; }
    }
}
