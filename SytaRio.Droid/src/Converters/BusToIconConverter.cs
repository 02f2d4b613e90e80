/*
 * Picks Android drawable resource ids for transit vehicle icons from static lookup tables,
 * choosing one table by scheme name and then one entry by agency abbreviation or, for metro, by
 * line color. Convert takes the bound agency abbreviation and the converter parameter as the
 * scheme name and passes them to GetIconIdForAgency. GetIconForTransport first branches on route
 * type to the metro, light-train or bus tables. Every table has a string.Empty entry that serves
 * as the fallback for a null or unknown key, and any unrecognised scheme name falls back to that
 * family's default table. The tables are static and shared by all instances, and nothing here
 * modifies them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using MvvmCross.Converters;
using SytaRio.Core;

namespace SytaRio.Droid.Converters
{
    public class BusToIconConverter : MvxValueConverter<string, int>
    {
        #region Bus icons dictionaries 

        /// <summary>
        /// Default bus table keyed by agency abbreviation. Lookups use the default case-sensitive
        /// comparer, so "wmata" misses and falls back to the string.Empty entry, bus_default.
        /// </summary>
        private static readonly Dictionary<string, int> _defaultBusIconsScheme = new Dictionary<string, int>
        {
            { string.Empty, Resource.Drawable.bus_default },
            { "WMATA", Resource.Drawable.bus_wmata },
            { "Circulator", Resource.Drawable.bus_circulator }
        };

        /// <summary>
        /// Holds the same drawables as the default bus table but under different keys. It is chosen
        /// only by the scheme name "default_by_id".
        /// </summary>
        private static readonly Dictionary<string, int> _defaultByIdBusIconsScheme = new Dictionary<string, int>
        {
            { string.Empty, Resource.Drawable.bus_default },
            { "Wm338", Resource.Drawable.bus_wmata },
            { "DcCi", Resource.Drawable.bus_circulator }
        };

        /// <summary>
        /// Every entry here is a white variant, including the fallback.
        /// </summary>
        private static readonly Dictionary<string, int> _whiteBusScheme = new Dictionary<string, int>
        {
            { string.Empty, Resource.Drawable.bus_default_white },
            { "WMATA", Resource.Drawable.bus_white_wmata },
            { "Circulator", Resource.Drawable.bus_white_circulator }
        };

        /// <summary>
        /// Only the fallback is a gray variant; known agencies reuse the same drawables as the
        /// default table.
        /// </summary>
        private static readonly Dictionary<string, int> _grayBusScheme = new Dictionary<string, int>
        {
            { string.Empty, Resource.Drawable.bus_default_gray },
            { "WMATA", Resource.Drawable.bus_wmata },
            { "Circulator", Resource.Drawable.bus_circulator }
        };

        /// <summary>
        /// Differs from the default bus table only in its fallback, bus_search.
        /// </summary>
        private static readonly Dictionary<string, int> _searchBusScheme = new Dictionary<string, int>
        {
            { string.Empty, Resource.Drawable.bus_search },
            { "WMATA", Resource.Drawable.bus_wmata},
            { "Circulator", Resource.Drawable.bus_circulator }
        };
        #endregion

        #region Metro icons dictionaries
        /// <summary>
        /// Default metro table keyed by line color. Keys are lowercase and matched
        /// case-sensitively, so "Red" falls back to the blue marker. The string.Empty fallback is
        /// the blue marker.
        /// </summary>
        private static readonly Dictionary<string, int> _defaultMetroScheme = new Dictionary<string, int>
        {
            { string.Empty, Resource.Drawable.marker_metro_train_blue},
            {"blue", Resource.Drawable.marker_metro_train_blue },
            {"red", Resource.Drawable.marker_metro_train_red },
            {"yellow", Resource.Drawable.marker_metro_train_yellow },
            {"orange", Resource.Drawable.marker_metro_train_orange },
            {"green", Resource.Drawable.marker_metro_train_green },
            {"silver", Resource.Drawable.marker_metro_train_silver }
        };

        /// <summary>
        /// Has exactly the same entries as the default metro table.
        /// </summary>
        private static readonly Dictionary<string, int> _searchMetroScheme = new Dictionary<string, int>
        {
            { string.Empty, Resource.Drawable.marker_metro_train_blue},
            {"blue", Resource.Drawable.marker_metro_train_blue },
            {"red", Resource.Drawable.marker_metro_train_red },
            {"yellow", Resource.Drawable.marker_metro_train_yellow },
            {"orange", Resource.Drawable.marker_metro_train_orange },
            {"green", Resource.Drawable.marker_metro_train_green },
            {"silver", Resource.Drawable.marker_metro_train_silver }
        };


        /// <summary>
        /// Every entry is the _white variant of the matching color, and the fallback is blue_white.
        /// </summary>
        private static readonly Dictionary<string, int> _whiteMetroScheme = new Dictionary<string, int>
        {
             { string.Empty, Resource.Drawable.marker_metro_train_blue_white},
            {"blue", Resource.Drawable.marker_metro_train_blue_white },
            {"red", Resource.Drawable.marker_metro_train_red_white },
            {"yellow", Resource.Drawable.marker_metro_train_yellow_white },
            {"orange", Resource.Drawable.marker_metro_train_orange_white },
            {"green", Resource.Drawable.marker_metro_train_green_white },
            {"silver", Resource.Drawable.marker_metro_train_silver_white }
        };

        /// <summary>
        /// Has the same entries as the white metro table, so "gray" and "white" give identical
        /// metro icons.
        /// </summary>
        private static readonly Dictionary<string, int> _grayMetroScheme = new Dictionary<string, int>
        {
            { string.Empty, Resource.Drawable.marker_metro_train_blue_white},
            {"blue", Resource.Drawable.marker_metro_train_blue_white },
            {"red", Resource.Drawable.marker_metro_train_red_white },
            {"yellow", Resource.Drawable.marker_metro_train_yellow_white },
            {"orange", Resource.Drawable.marker_metro_train_orange_white },
            {"green", Resource.Drawable.marker_metro_train_green_white },
            {"silver", Resource.Drawable.marker_metro_train_silver_white }
        };
        #endregion

        #region LightTrain icons dictionaries
        /// <summary>
        /// Light-train table keyed by agency abbreviation rather than by color.
        /// </summary>
        private static readonly Dictionary<string, int> _whiteLightTrainScheme = new Dictionary<string, int>
        {
            { string.Empty, Resource.Drawable.light_train_white },
            { "DcSc", Resource.Drawable.scs_marker_white }
        };

        /// <summary>
        /// Used for every scheme except "white". "DcSc" maps to the same white marker in both
        /// light-train tables.
        /// </summary>
        private static readonly Dictionary<string, int> _grayLightTrainScheme = new Dictionary<string, int>
        {
            { string.Empty, Resource.Drawable.light_train_marker },
            { "DcSc", Resource.Drawable.scs_marker_white }
        };
        #endregion
        /// <summary>
        /// A null binding value becomes the empty key, which selects the fallback. "parameter as
        /// string" yields null for a missing or non-string parameter, and GetIconIdForAgency then
        /// uses the default scheme.
        /// </summary>
        protected override int Convert(string orgAbbreviation, Type targetType, object parameter, CultureInfo culture)
        {
            string agencyAbbreviation = orgAbbreviation ?? string.Empty;

            return GetIconIdForAgency(
                schemeName: parameter as string,
                agencyAbbreviation: agencyAbbreviation
                );
        }

        /// <summary>
        /// Public and static so other converters can reuse it without an instance. Examples:
        /// ("white", "WMATA") gives bus_white_wmata, ("gray", "XYZ") falls back to
        /// bus_default_gray, and (null, null) gives bus_default.
        /// </summary>
        public static int GetIconIdForAgency(string schemeName, string agencyAbbreviation)
        {
            Dictionary<string, int> busIconsDictionary = GetBusSchemeDictionary(schemeName ?? "default");

            // The null check comes first because Dictionary.ContainsKey throws
            // ArgumentNullException on a null key.
            return (agencyAbbreviation != null && busIconsDictionary.ContainsKey(agencyAbbreviation))
                ? busIconsDictionary[agencyAbbreviation]
                : busIconsDictionary[string.Empty];
        }

        private static Dictionary<string, int> GetBusSchemeDictionary(string schemeName)
        {
            // The match is case-sensitive: "Gray" or any other unknown name falls through to the
            // default table.
            switch (schemeName)
            {
                case "gray": return _grayBusScheme;
                case "white": return _whiteBusScheme;
                case "search": return _searchBusScheme;
                case "default_by_id": return _defaultByIdBusIconsScheme;
                case "default":
                default:
                    return _defaultBusIconsScheme;
            }
        }

        /// <summary>
        /// There is no "default_by_id" case for metro, so that name gets the default metro table.
        /// </summary>
        private static Dictionary<string, int> GetMetroSchemeDictionary(string schemeName)
        {
            switch (schemeName)
            {
                case "gray":
                    return _grayMetroScheme;

                case "white":
                    return _whiteMetroScheme;

                case "search":
                    return _searchMetroScheme;

                case "default":
                default:
                    return _defaultMetroScheme;
            }
        }

        private static Dictionary<string, int> GetLightTrainSchemeDictionary(string schemeName)
        {
            switch (schemeName)
            {
                case "white":
                    return _whiteLightTrainScheme;

                case "search":
                case "gray": // search and gray cases at the moment are the same
                case "default":
                default:
                    return _grayLightTrainScheme;
            }
        }

        /// <summary>
        /// A null schemeName passed explicitly is still handled: the metro and light-train branches
        /// apply ?? here, and the bus branch relies on GetIconIdForAgency doing the same. Example:
        /// ("Metro", any, "green", "white") gives marker_metro_train_green_white, while ("Metro",
        /// any, "purple", "gray") gives the blue_white fallback.
        /// </summary>
        public static int GetIconForTransport(string routeType, string agencyAbbreviation, string color, string schemeName = "default")
        {
            switch (routeType)
            {
                case "Metro":
                    {
                        var metroDictionary = GetMetroSchemeDictionary(schemeName ?? "default");

                        // The metro icon is keyed by color, not by agency, and a null color skips
                        // ContainsKey to avoid its exception.
                        return (color != null && metroDictionary.ContainsKey(color))
                            ? metroDictionary[color]
                            : metroDictionary[string.Empty];
                    }
                case "LightTrain":
                    {
                        var lightTrainDictionary = GetLightTrainSchemeDictionary(schemeName ?? "default");

                        return (agencyAbbreviation != null && lightTrainDictionary.ContainsKey(agencyAbbreviation))
                            ? lightTrainDictionary[agencyAbbreviation]
                            : lightTrainDictionary[string.Empty];
                    }

                // Any other route type, including null, takes the bus path.
                case "Bus":
                default:
                    return GetIconIdForAgency(schemeName, agencyAbbreviation);
            }
        }
    }
}
