/*
 * Turns the legs of a planned journey into typed view models for display. GetObject picks a
 * subclass by matching the leg's transport type string against the constants below and fills in
 * the type-specific fields. It then sets the positions, times, route id, alerts and shape that
 * every leg shares. Each subclass reports its TransportType and builds a spoken description for
 * accessibility. An unknown or missing type yields null, which JourneyItemViewModel.GetObject uses
 * to skip the leg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using SytaRio.Core.Converters;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels.Items
{
    public abstract class LegItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// These must equal the transport type strings in the journey model, because the switch in
        /// GetObject compares them exactly; a different case or spelling makes the leg
        /// unrecognised.
        /// </summary>
        public const string WalkType = "Walk";
        public const string MetroType = "Metro";
        public const string LightTrain = "LightTrain";
        public const string BusType = "Bus";
        public const string BicycleType = "Bicycle";
        #region Constructors

        protected LegItemViewModel()
        {
        }

        #endregion

        #region Public properties

        public virtual TransportType Type
        {
            // None on the base; each subclass overrides it with its own kind.
            get { return TransportType.None; }
        }

        public double Distance { get; set; }

        public TimeSpan Duration { get; set; }

        public string Stop1 { get; set; }

        public string Stop2 { get; set; }

        public virtual string AccessibleText { get; }

        public virtual string AccessibleShortText { get; }

        /// <summary>
        /// Formats Duration through TimeSpanToTextConverter with the current culture, creating a
        /// new converter on every read.
        /// </summary>
        public string DurationLabel => (string)new TimeSpanToTextConverter().Convert(Duration, typeof(string), null, CultureInfo.CurrentCulture);

        public Coordinates Position1 { get; set; }

        public Coordinates Position2 { get; set; }

        public List<Coordinates> Shape { get; set; }

        public bool IsFirst { get; set; }

        public bool IsLast { get; set; }

        public DateTime StartTimeUTC { get; set; }

        public DateTime EndTimeUTC { get; set; }

        public string RouteName { get; set; }

        public string Frequency { get; set; }

        public string RouteId { get; set; }

        public bool HasAlerts { get; set; }

        #endregion

        #region Methods

        public static LegItemViewModel GetObject(JourneyLegModel model)
        {
            LegItemViewModel item = null;
            // A null type skips the switch and, like any type not listed, leaves item null.
            if (model.TransportType != null)
            {
                switch (model.TransportType)
                {
                    case WalkType:
                        // The model's Duration is in seconds, so 90 becomes 1 minute 30 seconds.
                        // Walk and bicycle legs carry no route or agency.
                        item = new WalkLegItemViewModel
                        {
                            Duration = TimeSpan.FromSeconds(model.Duration),
                            Distance = model.Length,
                            Stop1 = model.Stop1Name,
                            Stop2 = model.Stop2Name
                        };
                        break;
                    case LightTrain:
                        // LightTrainLegItemViewModel declares its own AgencyName and
                        // AgencyAbbreviation. These are set here through that type, so the ones
                        // inherited from the metro type stay unset.
                        item = new LightTrainLegItemViewModel
                        {
                            Duration = TimeSpan.FromSeconds(model.Duration),
                            Distance = model.Length,
                            Stop1 = model.Stop1Name,
                            Stop2 = model.Stop2Name,
                            RouteName = model.RouteName,
                            AgencyAbbreviation = model.AgencyAbbr,
                            AgencyName = model.AgencyName,
                            Frequency = FormatFrequency(model.FrequencyMinutes)
                        };
                        break;
                    case MetroType:
                        item = new MetroLegItemViewModel
                        {
                            Duration = TimeSpan.FromSeconds(model.Duration),
                            Distance = model.Length,
                            Stop1 = model.Stop1Name,
                            Stop2 = model.Stop2Name,
                            RouteName = model.RouteName,
                            AgencyAbbreviation = model.AgencyAbbr,
                            AgencyName = model.AgencyName,
                            Frequency = FormatFrequency(model.FrequencyMinutes)
                        };
                        break;
                    case BusType:
                        item = new BusLegItemViewModel
                        {
                            Duration = TimeSpan.FromSeconds(model.Duration),
                            Distance = model.Length,
                            Stop1 = model.Stop1Name,
                            Stop2 = model.Stop2Name,
                            RouteName = model.RouteName,
                            Frequency = FormatFrequency(model.FrequencyMinutes),
                            AgencyAbbreviation = model.AgencyAbbr,
                            AgencyName = model.AgencyName
                        };
                        break;
                    case BicycleType:
                        item = new BicycleLegItemViewModel
                        {
                            Duration = TimeSpan.FromSeconds(model.Duration),
                            Distance = model.Length,
                            Stop1 = model.Stop1Name,
                            Stop2 = model.Stop2Name
                        };
                        break;
                }
            }
            if (item == null)
            {
                return null;
            }
            // Fields shared by every leg kind are set once here instead of in each case.
            item.Position1 = new Coordinates { Latitude = model.Lat1, Longitude = model.Lon1 };
            item.Position2 = new Coordinates { Latitude = model.Lat2, Longitude = model.Lon2 };
            item.StartTimeUTC = model.StartTimeUTC;
            item.EndTimeUTC = model.EndTimeUTC;
            item.RouteId = model.RouteId;
            item.HasAlerts = model.HasAlerts;
            // Shape stays null when the model has no points; null points are dropped rather than
            // turned into coordinates.
            if (model.Shape != null && model.Shape.Any())
            {
                item.Shape = model.Shape.Where(s => s != null)
                    .Select(s => new Coordinates {Latitude = s.Lat, Longitude = s.Lon})
                    .ToList();
            }
            return item;
        }

        /// <summary>
        /// The service gives the frequency as a range of minutes; a single value when there is no upper bound.
        /// </summary>
        private static string FormatFrequency(Frequency frequency)
        {
            // With no frequency from the service, Frequency is left null.
            if (frequency == null)
            {
                return null;
            }

            // Min 10 and Max 15 give "10-15 min"; Max 10 equal to Min, or no Max at all, give "10
            // min".
            return frequency.Max.HasValue && frequency.Max.Value != frequency.Min
                ? $"{frequency.Min}-{frequency.Max.Value} min"
                : $"{frequency.Min} min";
        }

        #endregion
    }

    /// <summary>
    /// Walking leg; its Type is Walk and its spoken text gives only the duration.
    /// </summary>
    public class WalkLegItemViewModel : LegItemViewModel
    {
        public WalkLegItemViewModel()
        {
        }

        public override TransportType Type
        {
            get { return TransportType.Walk; }
        }

        /// <summary>
        /// Duration is interpolated with the default TimeSpan format, so five minutes reads "Walk
        /// for 00:05:00".
        /// </summary>
        public override string AccessibleText
            => $"Walk for {Duration}";
    }

    /// <summary>
    /// Metro leg that also carries the agency name and abbreviation from the model.
    /// </summary>
    public class MetroLegItemViewModel : LegItemViewModel
    {
        public MetroLegItemViewModel()
        {
        }

        public override TransportType Type
        {
            get { return TransportType.Metro; }
        }

        public string AgencyName { get; set; }

        public string AgencyAbbreviation { get; set; }

        /// <summary>
        /// The text names the route and both stops but not the agency.
        /// </summary>
        public override string AccessibleText
            => $"Take metro {RouteName} from stop {Stop1} to stop {Stop2}";
    }

    /// <summary>
    /// Bus leg; its spoken text names the route, the agency and both stops.
    /// </summary>
    public class BusLegItemViewModel : LegItemViewModel
    {
        public BusLegItemViewModel()
        {
        }

        public override TransportType Type
        {
            get { return TransportType.Bus; }
        }

        public string AgencyName { get; set; }

        public string AgencyAbbreviation { get; set; }

        public override string AccessibleText
            => $"Take bus {RouteName}({AgencyName}) from stop {Stop1} to stop {Stop2}";
    }

    /// <summary>
    /// Derives from MetroLegItemViewModel, so a check for the metro type also matches light train
    /// legs; its Type and spoken text say light train and streetcar instead.
    /// </summary>
    public class LightTrainLegItemViewModel : MetroLegItemViewModel
    {
        public LightTrainLegItemViewModel()
        {
        }

        public override TransportType Type
        {
            get { return TransportType.LightTrain; }
        }

        /// <summary>
        /// Hides the AgencyName inherited from MetroLegItemViewModel; which one a caller reads
        /// depends on the type of the reference it holds.
        /// </summary>
        public string AgencyName { get; set; }

        public string AgencyAbbreviation { get; set; }

        public override string AccessibleText
            => $"Take streetcar {RouteName}({AgencyName}) from stop {Stop1} to stop {Stop2}";
    }

    /// <summary>
    /// Bicycle leg; like walking it has no route, and its spoken text gives only the duration.
    /// </summary>
    public class BicycleLegItemViewModel : LegItemViewModel
    {
        public BicycleLegItemViewModel()
        {
        }

        public override TransportType Type
        {
            get { return TransportType.Bicycle; }
        }

        public override string AccessibleText
            => $"Ride bike for {Duration}";
    }
}
