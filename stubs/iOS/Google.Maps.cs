// Stand-in for Google Maps for iOS (Google.Maps; no registry here serves it): a map view keeps its
// camera, settings, style and padding, and the overlays (markers, circles, polylines) put on it; moving
// the camera tells the map's CameraPositionIdle handlers where it came to rest (once the map is in a
// window, as it is drawn then). Nothing is drawn.
// The host or a test taps a marker, a marker's info window or the my-location button, or long-presses
// a coordinate (TapMarker, TapInfoWindow, TapMyLocationButton, LongPress).
using CoreGraphics;
using CoreLocation;
using Foundation;
using UIKit;

namespace Google.Maps
{
    public class CameraPosition : NSObject
    {
        public CameraPosition(CLLocationCoordinate2D target, float zoom, double bearing, double viewingAngle)
        {
            Target = target;
            Zoom = zoom;
            Bearing = bearing;
            ViewingAngle = viewingAngle;
        }

        public CLLocationCoordinate2D Target { get; }

        public float Zoom { get; }

        public double Bearing { get; }

        public double ViewingAngle { get; }

        public static CameraPosition FromCamera(CLLocationCoordinate2D target, float zoom) => new CameraPosition(target, zoom, 0, 0);

        public static CameraPosition FromCamera(double latitude, double longitude, float zoom) => FromCamera(new CLLocationCoordinate2D(latitude, longitude), zoom);
    }

    /// <summary>A move of the camera: to a target, at a zoom when one is given.</summary>
    public class CameraUpdate : NSObject
    {
        private CameraUpdate(CLLocationCoordinate2D target, float? zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public CLLocationCoordinate2D Target { get; }

        public float? Zoom { get; }

        public static CameraUpdate SetTarget(CLLocationCoordinate2D target) => new CameraUpdate(target, null);

        public static CameraUpdate SetTarget(CLLocationCoordinate2D target, float zoom) => new CameraUpdate(target, zoom);
    }

    public class MapStyle : NSObject
    {
        private MapStyle(NSUrl url)
        {
            Url = url;
        }

        public NSUrl Url { get; }

        /// <summary>The style in the file at the URL; null when there is no file.</summary>
        public static MapStyle FromUrl(NSUrl url, NSError error) => url is null ? null : new MapStyle(url);
    }

    public class UISettings : NSObject
    {
        public bool CompassButton { get; set; }

        public bool RotateGestures { get; set; } = true;

        public bool MyLocationButton { get; set; }
    }

    public class GMSCameraEventArgs : EventArgs
    {
        public GMSCameraEventArgs(CameraPosition position)
        {
            Position = position;
        }

        public CameraPosition Position { get; }
    }

    public class GMSMarkerEventEventArgs : EventArgs
    {
        public GMSMarkerEventEventArgs(Marker marker)
        {
            Marker = marker;
        }

        public Marker Marker { get; }
    }

    public class GMSCoordEventArgs : EventArgs
    {
        public GMSCoordEventArgs(CLLocationCoordinate2D coordinate)
        {
            Coordinate = coordinate;
        }

        public CLLocationCoordinate2D Coordinate { get; }
    }

    public delegate bool GMSTappedMarker(MapView mapView, Marker marker);

    public delegate bool GMSDidTapMyLocationButtonForMapView(MapView mapView);

    public delegate UIView GMSInfoFor(MapView mapView, Marker marker);

    public class MapView : UIView
    {
        private readonly List<Overlay> _overlays = new();
        private CameraPosition _camera;
        private bool _moved;

        public MapView(CGRect frame) : base(frame)
        {
        }

        public event EventHandler<GMSCameraEventArgs> CameraPositionIdle;

        public event EventHandler<GMSMarkerEventEventArgs> InfoTapped;

        public event EventHandler<GMSCoordEventArgs> CoordinateLongPressed;

        public static MapView FromCamera(CGRect frame, CameraPosition camera) => new MapView(frame) { _camera = camera };

        /// <summary>
        /// Where the camera looks; setting it moves the camera there, and the map reports where it
        /// came to rest once it is drawn: at once in a window, else when it comes into one.
        /// </summary>
        public CameraPosition Camera
        {
            get => _camera;
            set
            {
                _camera = value;
                _moved = true;
                if (Window is not null)
                    MovedToWindow();
            }
        }

        public override void MovedToWindow()
        {
            if (!_moved)
                return;
            _moved = false;
            CameraPositionIdle?.Invoke(this, new GMSCameraEventArgs(_camera));
        }

        public UISettings Settings { get; } = new UISettings();

        public bool MyLocationEnabled { get; set; }

        public MapStyle MapStyle { get; set; }

        public UIEdgeInsets Padding { get; set; }

        public Marker SelectedMarker { get; set; }

        public GMSTappedMarker TappedMarker { get; set; }

        public GMSDidTapMyLocationButtonForMapView DidTapMyLocationButton { get; set; }

        public GMSInfoFor MarkerInfoWindow { get; set; }

        public GMSInfoFor MarkerInfoContents { get; set; }

        /// <summary>The overlays on the map, in the order they were put on it.</summary>
        public Overlay[] Overlays => _overlays.ToArray();

        public void MoveCamera(CameraUpdate update) => Camera = CameraPosition.FromCamera(update.Target, update.Zoom ?? _camera?.Zoom ?? 0);

        /// <summary>
        /// Done by the host or a test: the marker is tapped. The TappedMarker handlers decide; when none
        /// takes the tap, the marker becomes the selected one and its info window is asked for.
        /// </summary>
        public void TapMarker(Marker marker)
        {
            if (TappedMarker?.Invoke(this, marker) == true)
                return;
            SelectedMarker = marker;
            (MarkerInfoWindow ?? MarkerInfoContents)?.Invoke(this, marker);
        }

        /// <summary>Done by the host or a test: the info window of the marker is tapped.</summary>
        public void TapInfoWindow(Marker marker) => InfoTapped?.Invoke(this, new GMSMarkerEventEventArgs(marker));

        /// <summary>Done by the host or a test: the my-location button is tapped.</summary>
        public bool TapMyLocationButton() => DidTapMyLocationButton?.Invoke(this) ?? false;

        /// <summary>Done by the host or a test: a long press at the coordinate.</summary>
        public void LongPress(CLLocationCoordinate2D coordinate) => CoordinateLongPressed?.Invoke(this, new GMSCoordEventArgs(coordinate));

        internal void Put(Overlay overlay, bool on)
        {
            _overlays.Remove(overlay);
            if (on)
                _overlays.Add(overlay);
            else if (SelectedMarker == overlay)
                SelectedMarker = null;
        }
    }

    /// <summary>Something drawn on a map: on the map it is given (Map), off it when that is null.</summary>
    public class Overlay : NSObject
    {
        private MapView _map;

        public MapView Map
        {
            get => _map;
            set
            {
                _map?.Put(this, false);
                _map = value;
                _map?.Put(this, true);
            }
        }

        public string Title { get; set; }

        public bool Tappable { get; set; }

        public int ZIndex { get; set; }
    }

    public class Marker : Overlay
    {
        public CLLocationCoordinate2D Position { get; set; }

        public string Snippet { get; set; }

        public UIImage Icon { get; set; }

        public CGPoint GroundAnchor { get; set; } = new CGPoint(0.5f, 1);

        public CGPoint InfoWindowAnchor { get; set; } = new CGPoint(0.5f, 0);

        public double Rotation { get; set; }

        public float Opacity { get; set; } = 1;

        public static Marker FromPosition(CLLocationCoordinate2D position) => new Marker { Position = position, Tappable = true };

        /// <summary>The default marker image in the colour.</summary>
        public static UIImage MarkerImage(UIColor color) => new UIImage();
    }

    public class Circle : Overlay
    {
        public CLLocationCoordinate2D Position { get; set; }

        public double Radius { get; set; }

        public UIColor StrokeColor { get; set; }

        public nfloat StrokeWidth { get; set; }

        public static Circle FromPosition(CLLocationCoordinate2D position, double radius) => new Circle { Position = position, Radius = radius };
    }

    public class Path : NSObject
    {
        protected readonly List<CLLocationCoordinate2D> Coordinates = new();

        public nuint Count => (nuint)Coordinates.Count;
    }

    public class MutablePath : Path
    {
        public void AddCoordinate(CLLocationCoordinate2D coord) => Coordinates.Add(coord);

        public void AddLatLon(double latitude, double longitude) => AddCoordinate(new CLLocationCoordinate2D(latitude, longitude));
    }

    public class Polyline : Overlay
    {
        public Path Path { get; set; }

        public UIColor StrokeColor { get; set; }

        public nfloat StrokeWidth { get; set; } = 1;

        public bool Geodesic { get; set; }

        public static Polyline FromPath(Path path) => new Polyline { Path = path };
    }
}
