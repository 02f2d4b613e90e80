// Stand-in for Google Play services maps (Android.Gms.Maps, .Model), the maps utility library's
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

    /// <summary>An image for a marker: the bitmap or drawable resource it was made from.</summary>
    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(int width, int height, int resourceId)
        {
            Width = width;
            Height = height;
            ResourceId = resourceId;
        }

        public int Width { get; }

        public int Height { get; }

        public int ResourceId { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Bitmap image) => new(image.Width, image.Height, 0);

        public static BitmapDescriptor FromResource(int resourceId) => new(0, 0, resourceId);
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

namespace Android.Gms.Maps
{
    using Android.Gms.Maps.Model;

    /// <summary>A map: keeps the markers and polylines added to it.</summary>
    public class GoogleMap : Java.Lang.Object
    {
        private readonly List<Marker> _markers = new();
        private readonly List<Polyline> _polylines = new();

        public IReadOnlyList<Marker> Markers => _markers.Where(m => !m.IsRemoved).ToList();

        public IReadOnlyList<Polyline> Polylines => _polylines.Where(p => !p.IsRemoved).ToList();

        public Marker AddMarker(LatLng position)
        {
            var marker = new Marker(position);
            _markers.Add(marker);
            return marker;
        }

        public Polyline AddPolyline(IList<LatLng> points)
        {
            var polyline = new Polyline(points);
            _polylines.Add(polyline);
            return polyline;
        }
    }
}

namespace Com.Google.Maps.Android.Clustering
{
    using global::Android.Gms.Maps.Model;
    using global::Android.Runtime;

    public interface IClusterItem : IJavaObject
    {
        LatLng Position { get; }

        string Title { get; }

        string Snippet { get; }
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
