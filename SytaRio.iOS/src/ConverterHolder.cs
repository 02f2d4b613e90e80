/*
 * Holds one static, read-only instance of each value converter that the iOS views use, so every
 * binding shares the same object. The instances are built once, when the class is first used. Most
 * fields hold a converter with no settings of its own. The last six are BoolToColorConverter
 * instances, each fixed at construction to its own pair of colours.
 */
using SytaRio.Core.Converters;
using SytaRio.iOS.Views;
using UIKit;

namespace SytaRio.iOS
{
    /// <summary>
    /// The converters the views bind with; Setup adds it to the value converter holders, so each is
    /// also found by its name. The core's converters where it has one.
    /// </summary>
    public static class ConverterHolder
    {
        /// <summary>
        /// These converters are shared by every view that binds through them, so any state one of
        /// them kept would be seen by all of those views.
        /// </summary>
        public static readonly InvertBoolConverter InvertBooleanConverter = new InvertBoolConverter();
        public static readonly DateTimeFormatConverter DateTimeFormatConverter = new DateTimeFormatConverter();
        public static readonly TimeSpanToTextConverter TimeSpanToTextConverter = new TimeSpanToTextConverter();
        public static readonly ArrivalToTimeStringConverter ArrivalToTimeString = new ArrivalToTimeStringConverter();
        public static readonly JourneyToTextConverter JourneyToTextConverter = new JourneyToTextConverter();
        public static readonly PickerItemsConverter PickerItemsConverter = new PickerItemsConverter();
        public static readonly EnumToStringConverter EnumToStringConverter = new EnumToStringConverter();
        public static readonly TripPlanningModeAccessibleConverter TripPlanningModeAccessibleConverter = new TripPlanningModeAccessibleConverter();

        /// <summary>
        /// The field names do not always match the type names, for example StringFormat for
        /// StringFormatConverter. Code that refers to a field must use the field's name.
        /// </summary>
        public static readonly StringFormatConverter StringFormat = new StringFormatConverter();
        public static readonly TimeToDepartureTextConverter TimeToDepartureTextConverter = new TimeToDepartureTextConverter();
        public static readonly JourneyToAccessibleOverviewConverter JourneyToAccessibleOverview = new JourneyToAccessibleOverviewConverter();
        public static readonly StopDetailsToRouteNameConverter StopDetailsToRouteName = new StopDetailsToRouteNameConverter();
        public static readonly DirectionToTitleConverter DirectionToTitle = new DirectionToTitleConverter();
        public static readonly TransportTypeToColorConverter TransportTypeToColorConverter = new TransportTypeToColorConverter();
        public static readonly RouteSelectedToBackgroundConverter RouteSelectedToBackgroundConverter = new RouteSelectedToBackgroundConverter();
        public static readonly BusToIconConverter BusToIcon = new BusToIconConverter();
        public static readonly LegToIconConverter LegToIconConverter = new LegToIconConverter();
        public static readonly DirectionToTransportIconConverter DirectionToTransportIcon = new DirectionToTransportIconConverter();
        public static readonly SearchResultsToIconConverter SearchResultsToIcon = new SearchResultsToIconConverter();

        /// <summary>
        /// The constructor takes the colour for true first and the colour for false second. Here a
        /// selected route gets ArrivalButtonTextSelected, and any other route gets
        /// ArrivalButtonTextDefault.
        /// </summary>
        public static readonly BoolToColorConverter RouteSelectedToForegroundColorConverter = new BoolToColorConverter(Theme.ArrivalButtonTextSelected, Theme.ArrivalButtonTextDefault);
        public static readonly BoolToColorConverter RealtimeColorConverter = new BoolToColorConverter(Theme.RealtimeLegendColor, Theme.ScheduledLegendColor);
        /// <summary>
        /// These Theme colours are read only once, when the class initializes. Changing a Theme
        /// colour later would not reach these converters.
        /// </summary>
        public static readonly BoolToColorConverter NearbyArrivalsColorConverter = new BoolToColorConverter(Theme.RealtimeNearbyColor, UIColor.Black);
        public static readonly BoolToColorConverter ScheduleMinutesForegroundConverter = new BoolToColorConverter(Theme.ScheduleMinutesColorSelected, Theme.ScheduleMinutesColorNormal);
        /// <summary>
        /// This pair mirrors the next one: a selected item gets white foreground on an accent
        /// background, and an unselected item gets accent on white.
        /// </summary>
        public static readonly BoolToColorConverter SelectionToColorConverter = new BoolToColorConverter(UIColor.White, Theme.AccentColor);
        public static readonly BoolToColorConverter SelectionToBackgroundColorConverter = new BoolToColorConverter(Theme.AccentColor, UIColor.White);
    }
}
