namespace SytaRio.Droid
{
    /// <summary>
    /// Picks map marker drawables by route type; "Bus" and any unknown type share the default pair.
    /// </summary>
    public class StationIcon
    {
        public int Icon { get; }
        public int SelectedIcon { get; }

        public StationIcon(string routeType)
        {
            switch (routeType)
            {
                case "LightTrain":
                    Icon = Resource.Drawable.ic_map_light_train;
                    SelectedIcon = Resource.Drawable.ic_map_light_train_selected;
                    break;
                case "Metro":
                    Icon = Resource.Drawable.ic_map_metro;
                    SelectedIcon = Resource.Drawable.ic_map_metro_selected;
                    break;
                case "Bus":
                default:
                    // In this branch Icon is the selected marker and SelectedIcon the plain one,
                    // the reverse of the other cases.
                    Icon = Resource.Drawable.map_marker_selected;
                    SelectedIcon = Resource.Drawable.map_marker;
                    break;
            }
        }

        public int GetIcon(bool selected)
        {
            return !selected ? Icon : SelectedIcon;
        }
    }
}
