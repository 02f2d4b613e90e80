/*
 * Maps a route type string to a pair of drawable resource ids, one for the normal map marker and
 * one for its selected state, both fixed at construction.
 */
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
            // Matching is exact and case-sensitive, so "metro" or a null type falls through to the
            // default pair.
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
                    Icon = Resource.Drawable.map_marker;
                    SelectedIcon = Resource.Drawable.map_marker_selected;
                    break;
            }
        }

        public int GetIcon(bool selected)
        {
            // Example: for "Metro", false returns ic_map_metro and true returns
            // ic_map_metro_selected.
            return !selected ? Icon : SelectedIcon;
        }
    }
}
