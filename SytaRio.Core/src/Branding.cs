/*
 * Holds the app's fixed branding and feature switches: its display name, a default map coordinate,
 * which navigation, ticketing, settings and metro options appear, feedback and company contact
 * text, and the order of the tutorial images.
 */
using SytaRio.Core.ViewModels;

namespace SytaRio.Core
{
    public static class Branding
    {
        public const string ApplicationName = "City Loop Shuttle";
        public static readonly Coordinates DefaultLocation = new Coordinates { Latitude = 38.91476, Longitude = -77.0544 };
        public const bool ShowLandmarkNavigationOptions = false;
        /// <summary>
        /// Unlike the const switches, this readonly flag is read at run time instead of being
        /// copied into the code that uses it.
        /// </summary>
        public static readonly bool ShowQTicketingOption = false;

        public const bool ShowSettings = true;
        public const bool ShowMetroOption = true;

        public const string FeedbackEmail = "feedback@transit-app.example";
        public const string BrandCompanyName = "Municipal Transit Agency";
        public const string BrandCompanyWebsite = "http://www.transit-agency.example/";

        /// <summary>
        /// Bundle image names of the tutorial pages, in the order they are shown.
        /// </summary>
        public static readonly string[] TutorialAssets = { "tutorial1", "tutorial2", "tutorial3" };
        
    }
}
