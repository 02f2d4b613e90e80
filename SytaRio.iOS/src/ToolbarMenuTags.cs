namespace SytaRio.iOS
{
    /// <summary>
    /// The tags of the bottom tab bar's items, as the storyboards give them: 2 recent stops, 3 the
    /// map (the home page), 4 nearby arrivals.
    /// </summary>
    public enum ToolbarMenuTags
    {
        RecentStopsPage = 2,
        MyPage = 3,
        NearbyArrivalsPage = 4,
    }
}
