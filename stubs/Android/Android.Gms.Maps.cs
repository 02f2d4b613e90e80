// Stand-in for Google Play services maps (Android.Gms.Maps.Model), the maps utility library's
// clustering (Com.Google.Maps.Android.Clustering) and tasks (Android.Gms.Tasks), which no registry
// here serves. Nothing is drawn: a marker keeps its position and icon, a polyline its points, and
// both know whether they were removed. A task completes once with a result or an exception and
// tells its listeners.
using Android.Graphics;
using Android.Runtime;

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        /// <summary>
        /// Latitude and longitude are kept as given in this stub, while Android's LatLng clamps
        /// latitude to -90..90 and wraps longitude into -180..180, so (100, 190) would read (90,
        /// -170) there.
        /// </summary>
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public override bool Equals(object obj) => obj is LatLng other && other.Latitude == Latitude && other.Longitude == Longitude;

        public override int GetHashCode() => HashCode.Combine(Latitude, Longitude);

        public override string ToString() => $"lat/lng: ({Latitude},{Longitude})";
    }

    /// <summary>An image for a marker: the size of the bitmap it was made from.</summary>
    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Bitmap image) => new(image.Width, image.Height);
    }

    public class Marker : Java.Lang.Object
    {
        public Marker(LatLng position)
        {
            Position = position;
        }

        public LatLng Position { get; set; }

        public BitmapDescriptor Icon { get; private set; }

        public bool IsRemoved { get; private set; }

        public void SetIcon(BitmapDescriptor icon) => Icon = icon;

        public void Remove() => IsRemoved = true;
    }

    public class Polyline : Java.Lang.Object
    {
        public Polyline(IList<LatLng> points)
        {
            Points = points;
        }

        public IList<LatLng> Points { get; set; }

        public bool IsRemoved { get; private set; }

        public void Remove() => IsRemoved = true;
    }
}

namespace Com.Google.Maps.Android.Clustering
{
    using global::Android.Gms.Maps.Model;
    using global::Android.Runtime;

    public interface IClusterItem : IJavaObject
    {
        LatLng Position { get; }
    }
}

namespace Android.Gms.Tasks
{
    public interface IOnCompleteListener : IJavaObject
    {
        void OnComplete(Task task);
    }

    public interface IOnFailureListener : IJavaObject
    {
        void OnFailure(Java.Lang.Exception exception);
    }

    /// <summary>Completes once, with a result or an exception; listeners added later are told at once.</summary>
    public class Task : Java.Lang.Object
    {
        private readonly List<IOnCompleteListener> _completeListeners = new();
        private readonly List<IOnFailureListener> _failureListeners = new();

        public bool IsComplete { get; private set; }

        public bool IsSuccessful => IsComplete && Exception == null;

        public Java.Lang.Object Result { get; private set; }

        public Java.Lang.Exception Exception { get; private set; }

        public Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            lock (_completeListeners)
            {
                if (!IsComplete)
                {
                    _completeListeners.Add(listener);
                    return this;
                }
            }
            // Listeners are called at once on the calling thread in this stub, here and in
            // Complete, while Android's Task calls them on the main thread by default.
            listener.OnComplete(this);
            return this;
        }

        public Task AddOnFailureListener(IOnFailureListener listener)
        {
            lock (_completeListeners)
            {
                if (!IsComplete)
                {
                    _failureListeners.Add(listener);
                    return this;
                }
            }
            if (Exception != null)
                listener.OnFailure(Exception);
            return this;
        }

        public void SetResult(Java.Lang.Object result) => Complete(result, null);

        public void SetException(Java.Lang.Exception exception) => Complete(null, exception);

        private void Complete(Java.Lang.Object result, Java.Lang.Exception exception)
        {
            List<IOnCompleteListener> complete;
            List<IOnFailureListener> failure;
            lock (_completeListeners)
            {
                if (IsComplete)
                    throw new Java.Lang.IllegalStateException("Task is already complete");
                Result = result;
                Exception = exception;
                IsComplete = true;
                complete = _completeListeners.ToList();
                failure = _failureListeners.ToList();
            }
            foreach (var listener in complete)
                listener.OnComplete(this);
            if (exception != null)
            {
                foreach (var listener in failure)
                    listener.OnFailure(exception);
            }
        }
    }
}
