// Stand-in for the transit data behind the app's API server: the data file (transit.json) and the
// rules that turn it into answers (timetables per service day, nearest stops, vehicles on their
// trips, walk-ride-walk trips). Shapes follow SytaRio.Core.Entities.
using System.Globalization;
using System.Text.Json;

namespace SytaRio.Server
{
    public class TransitData
    {
        public string TimeZone { get; set; }
        public double MaxWalkMiles { get; set; }
        public double WalkMph { get; set; }
        public List<string> Branding { get; set; }
        public List<AgencyData> Agencies { get; set; }
        public List<StopData> Stops { get; set; }
        public List<RouteData> Routes { get; set; }
        public List<IncidentData> Incidents { get; set; }
        public List<VehicleData> Vehicles { get; set; }
        public List<PlaceData> Places { get; set; }
        public List<ServiceItemData> ZipCars { get; set; }
        public List<ServiceItemData> RentalCars { get; set; }
        public List<ServiceItemData> CarsToGo { get; set; }
        public List<ServiceItemData> BikeStations { get; set; }
        public List<AppData> Apps { get; set; }
        public List<UserData> Users { get; set; }
        public ClientData Client { get; set; }
    }

    public class AgencyData { public string Id { get; set; } public string Abbr { get; set; } public string Name { get; set; } public double Fare { get; set; } }
    public class BeaconData { public string Desc { get; set; } public string SBeaconId { get; set; } public string IBeaconMajorMinor { get; set; } public string EddystoneInstanceId { get; set; } }
    public class StopData { public string Id { get; set; } public string Code { get; set; } public string Name { get; set; } public double Lat { get; set; } public double Lon { get; set; } public string Org { get; set; } public BeaconData Beacon { get; set; } }
    public class RouteData { public string Id { get; set; } public string Org { get; set; } public string Name { get; set; } public string LongName { get; set; } public string Type { get; set; } public string ServiceType { get; set; } public string Color { get; set; } public string Pdf { get; set; } public List<DirectionData> Directions { get; set; } }
    public class DirectionData { public string Id { get; set; } public string Cardinal { get; set; } public List<VariantData> Variants { get; set; } }

    /// <summary>
    /// One stop pattern: Minutes[i] is the time from the trip start to Stops[i]. Runs maps a day
    /// type (weekday, saturday, sunday) to trip starts: "07:10" or "06:00-09:00/20", comma separated.
    /// </summary>
    public class VariantData { public string Id { get; set; } public string Name { get; set; } public string Destination { get; set; } public List<string> Stops { get; set; } public List<int> Minutes { get; set; } public Dictionary<string, string> Runs { get; set; } }
    public class IncidentData { public string Id { get; set; } public List<string> Routes { get; set; } public string Description { get; set; } public DateTime From { get; set; } public DateTime To { get; set; } }
    public class VehicleData { public string Id { get; set; } public string Route { get; set; } public int DelaySeconds { get; set; } }
    public class PlaceData { public string Id { get; set; } public string Name { get; set; } public string Address { get; set; } public string Region { get; set; } public double Lat { get; set; } public double Lon { get; set; } }
    public class ServiceItemData
    {
        public string Name { get; set; } public string Address { get; set; } public double Lat { get; set; } public double Lon { get; set; }
        public string Vendor { get; set; } public string Landmark { get; set; } public string LocationText { get; set; }
        public string Exterior { get; set; } public string Interior { get; set; } public string Fuel { get; set; }
        public int Bikes { get; set; } public int Docks { get; set; }
    }
    public class AppVersionData { public string Version { get; set; } public DateTime Released { get; set; } }
    public class AppData { public string AppId { get; set; } public string Platform { get; set; } public string Minimum { get; set; } public bool Discontinued { get; set; } public string Message { get; set; } public List<AppVersionData> Versions { get; set; } }
    public class UserData { public string UserName { get; set; } public string Password { get; set; } public string Name { get; set; } public string Email { get; set; } }
    public class ClientData { public string Id { get; set; } public string Secret { get; set; } public string SigningKey { get; set; } public string Issuer { get; set; } public int AccessMinutes { get; set; } public int RefreshDays { get; set; } }

    /// <summary>A stop pattern with its route and direction.</summary>
    public record Pattern(RouteData Route, DirectionData Direction, VariantData Variant);

    /// <summary>One trip of a pattern on one service day.</summary>
    public record TripRun(Pattern P, DateOnly Day, int StartMinutes, string TripId, DateTime StartUtc, DateTime EndUtc);

    /// <summary>A trip at one of its stops; Real differs from Scheduled when a vehicle reports a delay.</summary>
    public record Visit(TripRun Trip, int Index, DateTime Scheduled, DateTime Real, bool IsRealtime, int? DelaySeconds);

    public class Transit
    {
        public TransitData Data { get; }
        public TimeZoneInfo Zone { get; }
        public Dictionary<string, StopData> StopsById { get; }
        public Dictionary<string, AgencyData> AgenciesById { get; }
        public Dictionary<string, RouteData> RoutesById { get; }
        public List<Pattern> Patterns { get; }

        public Transit(string path)
        {
            Data = JsonSerializer.Deserialize<TransitData>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            Zone = TimeZoneInfo.FindSystemTimeZoneById(Data.TimeZone);
            StopsById = Data.Stops.ToDictionary(s => s.Id);
            AgenciesById = Data.Agencies.ToDictionary(a => a.Id);
            RoutesById = Data.Routes.ToDictionary(r => r.Id);
            Patterns = Data.Routes.SelectMany(r => r.Directions.SelectMany(d => d.Variants.Select(v => new Pattern(r, d, v)))).ToList();
        }

        public static double Miles(double lat1, double lon1, double lat2, double lon2)
        {
            double rad(double d) => d * Math.PI / 180;
            var a = Math.Pow(Math.Sin(rad(lat2 - lat1) / 2), 2) + Math.Cos(rad(lat1)) * Math.Cos(rad(lat2)) * Math.Pow(Math.Sin(rad(lon2 - lon1) / 2), 2);
            return 3958.8 * 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        public static double Bearing(double lat1, double lon1, double lat2, double lon2)
        {
            double rad(double d) => d * Math.PI / 180;
            var y = Math.Sin(rad(lon2 - lon1)) * Math.Cos(rad(lat2));
            var x = Math.Cos(rad(lat1)) * Math.Sin(rad(lat2)) - Math.Sin(rad(lat1)) * Math.Cos(rad(lat2)) * Math.Cos(rad(lon2 - lon1));
            return (Math.Atan2(y, x) * 180 / Math.PI + 360) % 360;
        }

        public DateOnly LocalDay(DateTime utc) => DateOnly.FromDateTime(TimeZoneInfo.ConvertTimeFromUtc(utc, Zone));

        public DateTime ToLocal(DateTime utc) => TimeZoneInfo.ConvertTimeFromUtc(utc, Zone);

        /// <summary>
        /// Reads a time from a request: with Z or an offset it is exact, without one it is the
        /// agency's local time.
        /// </summary>
        public DateTime? ParseTime(string text)
        {
            if (string.IsNullOrWhiteSpace(text) || !DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var t))
                return null;
            return t.Kind switch
            {
                DateTimeKind.Utc => t,
                DateTimeKind.Local => t.ToUniversalTime(),
                _ => TimeZoneInfo.ConvertTimeToUtc(t, Zone),
            };
        }

        /// <summary>Service-day times count from noon less twelve hours, so they hold across clock changes.</summary>
        public DateTime DayStartUtc(DateOnly day)
        {
            var noon = day.ToDateTime(new TimeOnly(12, 0));
            return DateTime.SpecifyKind(noon - Zone.GetUtcOffset(noon) - TimeSpan.FromHours(12), DateTimeKind.Utc);
        }

        public static string DayType(DateOnly day) => day.DayOfWeek switch
        {
            DayOfWeek.Saturday => "saturday",
            DayOfWeek.Sunday => "sunday",
            _ => "weekday",
        };

        /// <summary>The spans of a variant's runs: "07:10" is one start, "06:00-09:00/20" a start every 20 minutes.</summary>
        static IEnumerable<(int First, int Last, int? Every)> Spans(string runs)
        {
            foreach (var part in (runs ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var span = part.Split('/');
                var ends = span[0].Split('-');
                var first = Minutes(ends[0]);
                yield return (first, ends.Length > 1 ? Minutes(ends[1]) : first, span.Length > 1 ? int.Parse(span[1]) : null);
            }
        }

        public static IEnumerable<int> Starts(string runs)
        {
            foreach (var (first, last, every) in Spans(runs))
                for (var m = first; m <= last; m += every ?? 1)
                    yield return m;
        }

        static int Minutes(string hhmm)
        {
            var p = hhmm.Split(':');
            return int.Parse(p[0]) * 60 + int.Parse(p[1]);
        }

        public IEnumerable<TripRun> Trips(Pattern p, DateOnly day)
        {
            if (p.Variant.Runs == null || !p.Variant.Runs.TryGetValue(DayType(day), out var runs))
                yield break;
            var start = DayStartUtc(day);
            foreach (var m in Starts(runs))
                yield return new TripRun(p, day, m, $"{p.Variant.Id}_{day:yyyyMMdd}_{m / 60:00}{m % 60:00}",
                    start.AddMinutes(m), start.AddMinutes(m + p.Variant.Minutes[^1]));
        }

        /// <summary>Trips of the service days around a moment: the day before (late trips), that day and the next.</summary>
        public IEnumerable<TripRun> TripsAround(Pattern p, DateTime utc)
        {
            var day = LocalDay(utc);
            return new[] { day.AddDays(-1), day, day.AddDays(1) }.SelectMany(d => Trips(p, d));
        }

        /// <summary>Trips of the patterns running at a moment, in the order they started.</summary>
        public IOrderedEnumerable<TripRun> Running(IEnumerable<Pattern> patterns, DateTime nowUtc)
            => patterns.SelectMany(p => TripsAround(p, nowUtc)).Where(t => t.StartUtc <= nowUtc && nowUtc <= t.EndUtc).OrderBy(t => t.StartUtc);

        /// <summary>
        /// Vehicles of a route on the trips running now, in the order the trips started; a trip
        /// with a vehicle is real-time.
        /// </summary>
        public Dictionary<string, VehicleData> Assignments(RouteData route, DateTime nowUtc)
        {
            var running = Running(Patterns.Where(p => p.Route == route), nowUtc).ThenBy(t => t.TripId);
            return running.Zip(Data.Vehicles.Where(v => v.Route == route.Id)).ToDictionary(x => x.First.TripId, x => x.Second);
        }

        public Visit VisitAt(TripRun trip, int index, Dictionary<string, VehicleData> assigned)
        {
            var scheduled = trip.StartUtc.AddMinutes(trip.P.Variant.Minutes[index] - trip.P.Variant.Minutes[0]);
            if (assigned.TryGetValue(trip.TripId, out var vehicle))
                return new Visit(trip, index, scheduled, scheduled.AddSeconds(vehicle.DelaySeconds), true, vehicle.DelaySeconds);
            return new Visit(trip, index, scheduled, scheduled, false, null);
        }

        /// <summary>Visits of every trip of the pattern at its stop, at or after the given moment, by time.</summary>
        public IEnumerable<Visit> VisitsAfter(Pattern p, int index, DateTime fromUtc, Dictionary<string, VehicleData> assigned)
            => TripsAround(p, fromUtc).Select(t => VisitAt(t, index, assigned)).Where(v => v.Real >= fromUtc).OrderBy(v => v.Real);

        public bool HasAlerts(string routeId, DateTime nowUtc) => ActiveIncidents(routeId, nowUtc).Any();

        public IEnumerable<IncidentData> ActiveIncidents(string routeId, DateTime nowUtc)
            => Data.Incidents.Where(i => i.Routes.Contains(routeId) && i.From <= nowUtc && nowUtc <= i.To);

        public double StopMiles(StopData s, double lat, double lon) => Miles(lat, lon, s.Lat, s.Lon);

        /// <summary>Miles from the first stop of the pattern to each stop, along the stops.</summary>
        public List<double> Distances(VariantData v)
        {
            var result = new List<double> { 0 };
            for (var i = 1; i < v.Stops.Count; i++)
            {
                StopData a = StopsById[v.Stops[i - 1]], b = StopsById[v.Stops[i]];
                result.Add(result[^1] + Miles(a.Lat, a.Lon, b.Lat, b.Lon));
            }
            return result;
        }

        /// <summary>Minutes between trips of a pattern in the span that holds the given start.</summary>
        public static (int Min, int? Max) Headway(VariantData v, string dayType, int start)
        {
            var span = Spans(v.Runs.GetValueOrDefault(dayType)).FirstOrDefault(s => s.Every != null && s.First <= start && start <= s.Last);
            return (span.Every ?? 0, null);
        }
    }
}

namespace SytaRio.Server
{
    /// <summary>One leg of a planned trip, as JourneyLegModel reads it.</summary>
    public class Leg
    {
        public bool HasAlerts { get; set; }
        public string AgencyAbbr { get; set; }
        public string AgencyId { get; set; }
        public string AgencyName { get; set; }
        public DateTime Created { get; set; } = DateTime.UtcNow;
        public int? DelayFromScheduleInSeconds { get; set; }
        public string DirectionId { get; set; }
        public string DirectionNum { get; set; }
        public string DirectionVariantId { get; set; }
        public double Duration { get; set; }
        public string EndLocalTimeFormatted { get; set; }
        public DateTime EndTimeUTC { get; set; }
        public object FrequencyMinutes { get; set; }
        public double Lat1 { get; set; }
        public double Lat2 { get; set; }
        public double Length { get; set; }
        public double Lon1 { get; set; }
        public double Lon2 { get; set; }
        public int Ordinal { get; set; }
        public string RouteDestinationName { get; set; }
        public string RouteId { get; set; }
        public string RouteName { get; set; }
        public List<object> Shape { get; set; }
        public string StartLocalTimeFormatted { get; set; }
        public DateTime StartTimeUTC { get; set; }
        public string Stop1EntranceName { get; set; }
        public string Stop1ID { get; set; }
        public string Stop1Name { get; set; }
        public BeaconData Beacon1 { get; set; }
        public string Stop2EntranceName { get; set; }
        public string Stop2ID { get; set; }
        public string Stop2Name { get; set; }
        public BeaconData Beacon2 { get; set; }
        public string TransportType { get; set; }
        public string TripHeadsign { get; set; }
        public string TripId { get; set; }
        public string TripCardinalDirection { get; set; }
    }

    public record Journey(List<Leg> Legs, double Fare)
    {
        public DateTime Start => Legs[0].StartTimeUTC;
        public DateTime End => Legs[^1].EndTimeUTC;
    }

    public static class Planner
    {
        static readonly CultureInfo Us = new("en-US");

        static Leg Timed(Transit transit, Leg leg, DateTime start, DateTime end)
        {
            leg.StartTimeUTC = start;
            leg.EndTimeUTC = end;
            leg.Duration = (end - start).TotalSeconds;
            leg.StartLocalTimeFormatted = transit.ToLocal(start).ToString("h:mm tt", Us);
            leg.EndLocalTimeFormatted = transit.ToLocal(end).ToString("h:mm tt", Us);
            return leg;
        }

        /// <summary>A walk between two points; a stop at either end gives its name.</summary>
        public static Leg Walk(Transit transit, double lat1, double lon1, double lat2, double lon2, DateTime start, DateTime end, StopData from, StopData to)
            => Timed(transit, new Leg
            {
                TransportType = "Walk", Lat1 = lat1, Lon1 = lon1, Lat2 = lat2, Lon2 = lon2, Length = Transit.Miles(lat1, lon1, lat2, lon2),
                Stop1ID = from?.Id, Stop1Name = from?.Name, Beacon1 = from?.Beacon, Stop2ID = to?.Id, Stop2Name = to?.Name, Beacon2 = to?.Beacon,
                Shape = [new { Lat = lat1, Lon = lon1 }, new { Lat = lat2, Lon = lon2 }],
            }, start, end);

        /// <summary>A ride on one trip from the board visit to the alight visit.</summary>
        public static Leg Ride(Transit transit, Visit board, Visit alight, AgencyData agency, bool hasAlerts)
        {
            var (r, d, v) = board.Trip.P;
            StopData a = transit.StopsById[v.Stops[board.Index]], b = transit.StopsById[v.Stops[alight.Index]];
            var distances = transit.Distances(v);
            var headway = Transit.Headway(v, Transit.DayType(board.Trip.Day), board.Trip.StartMinutes);
            return Timed(transit, new Leg
            {
                HasAlerts = hasAlerts, AgencyAbbr = agency.Abbr, AgencyId = agency.Id, AgencyName = agency.Name,
                DelayFromScheduleInSeconds = board.DelaySeconds, DirectionId = d.Id, DirectionNum = d.Cardinal, DirectionVariantId = v.Id,
                FrequencyMinutes = headway.Min > 0 ? new { headway.Min, headway.Max } : null,
                Lat1 = a.Lat, Lon1 = a.Lon, Lat2 = b.Lat, Lon2 = b.Lon, Length = distances[alight.Index] - distances[board.Index],
                RouteDestinationName = v.Destination, RouteId = r.Id, RouteName = r.Name,
                Shape = v.Stops.Skip(board.Index).Take(alight.Index - board.Index + 1).Select(id => (object)new { transit.StopsById[id].Lat, transit.StopsById[id].Lon }).ToList(),
                Stop1ID = a.Id, Stop1Name = a.Name, Beacon1 = a.Beacon, Stop2ID = b.Id, Stop2Name = b.Name, Beacon2 = b.Beacon,
                TransportType = r.Type, TripHeadsign = v.Destination, TripId = board.Trip.TripId, TripCardinalDirection = d.Cardinal,
            }, board.Real, alight.Real);
        }
    }
}
