using System.Threading.Tasks;
using CoreLocation;
using SytaRio.Core;

namespace SytaRio.iOS
{
    public static class CoordinatesExtensions
    {
        public static Coordinates ToCoordinates(this CLLocationCoordinate2D coordinate)
            => new Coordinates { Latitude = coordinate.Latitude, Longitude = coordinate.Longitude };

        public static Coordinates ToCoordinates(this CLLocation location) => location.Coordinate.ToCoordinates();

        public static CLLocationCoordinate2D ToCLLocationCoordinate2D(this Coordinates coordinates)
            => new CLLocationCoordinate2D(coordinates.Latitude, coordinates.Longitude);

        /// <summary>
        /// Whether two points lie within 5 meters of each other, close enough to be the same fix;
        /// a missing point is like no other.
        /// </summary>
        public static bool AreQuiteSimilarCoordinates(this Coordinates self, Coordinates other)
            => self != null && other != null && self.DistanceTo(other) < 5;
    }

    public static class TaskExtensions
    {
        /// <summary>
        /// Lets the task run on without waiting for it; a failure is observed, not thrown.
        /// </summary>
        public static void NoWarning(this Task task)
        {
            task.ContinueWith(t => _ = t.Exception, TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
