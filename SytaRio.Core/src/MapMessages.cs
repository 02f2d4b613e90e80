using MvvmCross.Plugin.Messenger;

namespace SytaRio.Core
{
    /// <summary>
    /// Asks the map to move its camera; a null Center or Zoom keeps the current value.
    /// </summary>
    public class MoveCameraMessage : MvxMessage
    {
        public MoveCameraMessage(object sender)
            : base(sender)
        { }

        public Coordinates Center { get; set; }
        public double? Zoom { get; set; }
        public string Reason { get; set; }
        public bool DisableUserLocationFollow { get; set; }
    }

    /// <summary>
    /// Places the marker of one type on the map; null Coordinates remove it.
    /// </summary>
    public class ShowMarkerOnMapMessage : MvxMessage
    {
        public ShowMarkerOnMapMessage(object sender)
            : base(sender)
        { }

        public Coordinates Coordinates { get; set; }
        public MarkerType MarkerType { get; set; }
    }

    /// <summary>
    /// Asks the home screen to expand its stop schedule panel.
    /// </summary>
    public class ExpandSchedulePanelMessage : MvxMessage
    {
        public ExpandSchedulePanelMessage(object sender)
            : base(sender)
        { }
    }

    public enum MarkerType
    {
        Generic,
        From,
        To,
        Yellow
    }
}
