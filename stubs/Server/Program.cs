// Stand-in for the servers the app talks to, which can't be had here: the transit API (the paths of
// SytaRio.Core.Common.Constants.API under Service.svc/ and TechDataService.svc/), the sign-in
// token endpoint the LoginService calls (connect/token), and the fare web pages (the Init page paths: fare, account, ...).
// Answers are computed from transit.json beside the program (or the data file --data names) and from the request.
// Start: dotnet run --project stubs/Server -- --port 5080 [--data <file>]   (or SYTARIO_SERVER_PORT; default 5080)
using System.Collections.Concurrent;
using SytaRio.Server;
using RouteData = SytaRio.Server.RouteData;

var port = Environment.GetEnvironmentVariable("SYTARIO_SERVER_PORT") ?? "5080";
var portArg = Array.IndexOf(args, "--port");
if (portArg >= 0 && portArg + 1 < args.Length)
    port = args[portArg + 1];

var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();
// Each request is written on the console as it comes ("GET /Service.svc/Arrivals?lat=..."), and
// what it registers or keeps after it, so whoever runs the server sees what the app asked and sent.
app.Use((context, next) =>
{
    Console.WriteLine($"{context.Request.Method} {context.Request.Path}{context.Request.QueryString}");
    return next(context);
});

var dataArg = Array.IndexOf(args, "--data");
var transit = new Transit(dataArg >= 0 && dataArg + 1 < args.Length ? args[dataArg + 1] : Path.Combine(AppContext.BaseDirectory, "transit.json"));
var data = transit.Data;
var itineraries = new ConcurrentDictionary<string, object>();
var hubRegistrations = new ConcurrentDictionary<string, HubRegistration>();
var beaconHealth = new ConcurrentDictionary<string, BeaconHealth>();
const double AreaMiles = 0.3107; // the app's nearby area, 500 m

// ---- shapes of SytaRio.Core.Entities ----

object StopJson(StopData s) => s == null ? null : new
{
    s.Lat, s.Lon, OrgAbbr = transit.AgenciesById[s.Org].Abbr, OrgId = s.Org,
    StopCode = s.Code, StopId = s.Id, StopName = s.Name, s.Beacon,
};

object OnStopJson(Visit v, List<double> distances) => new
{
    v.DelaySeconds, DistanceFromStart = distances[v.Index], v.IsRealtime, IsCanceled = false,
    Ordinal = v.Index + 1, RealTimeUtc = v.Real, ScheduledTimeUtc = v.Scheduled,
    Stop = StopJson(transit.StopsById[v.Trip.P.Variant.Stops[v.Index]]),
};

int OffsetHours(DateTime utc) => (int)transit.Zone.GetUtcOffset(utc).TotalHours;

object ArrivalJson(Visit v, double miles)
{
    var (r, d, dv) = v.Trip.P;
    return new
    {
        Cardinal = d.Cardinal, DestinationName = dv.Destination, DirectionId = d.Id, DirectionVariantId = dv.Id,
        DistanceToUser_Miles = (int)Math.Round(miles), Headsign = dv.Destination, Offset = OffsetHours(v.Real),
        OnStop = OnStopJson(v, transit.Distances(dv)), OrgAbbr = transit.AgenciesById[r.Org].Abbr, OrgId = r.Org,
        RouteId = r.Id, RouteName = r.Name, RouteType = r.Type, ServiceDate = v.Trip.Day.ToDateTime(TimeOnly.MinValue),
        SubAgencyAbbr = (object)null, SubAgencyId = (string)null, TripId = v.Trip.TripId,
    };
}

object TripJson(TripRun t, VehicleData vehicle)
{
    var (r, d, dv) = t.P;
    StopData first = transit.StopsById[dv.Stops[0]], last = transit.StopsById[dv.Stops[^1]];
    return new
    {
        Angle = Transit.Bearing(first.Lat, first.Lon, last.Lat, last.Lon), CardinalDirection = d.Cardinal,
        DelaySeconds = vehicle?.DelaySeconds ?? 0, DirectionId = d.Id, DirectionVariantId = dv.Id, Headsign = dv.Destination,
        IsRealTime = vehicle != null, IsPreviousTrip = false, LastStopName = last.Name, Offset = OffsetHours(t.StartUtc),
        OrgId = r.Org, RouteId = r.Id, RouteName = r.Name, RouteType = r.Type, ServiceId = Transit.DayType(t.Day),
        ShapeId = dv.Id, SubAgencyAbbr = (object)null, SubAgencyId = (string)null,
        TripEndTimeUtc = t.EndUtc, TripId = t.TripId, TripStartTimeUtc = t.StartUtc,
    };
}

object RouteJson(RouteData r)
{
    var agency = transit.AgenciesById[r.Org];
    var stops = r.Directions.SelectMany(d => d.Variants).SelectMany(v => v.Stops).Distinct().Select(id => transit.StopsById[id]).ToList();
    var middle = stops[stops.Count / 2];
    return new
    {
        DirectionVariants = r.Directions.SelectMany(d => d.Variants.Select(v =>
        {
            StopData a = transit.StopsById[v.Stops[0]], b = transit.StopsById[v.Stops[^1]];
            return new
            {
                Angle = Transit.Bearing(a.Lat, a.Lon, b.Lat, b.Lon), CardinalDirection = d.Cardinal, DirectionId = d.Id,
                DirectionVariantId = v.Id, DirectionVariantName = v.Name, DistanceMiles = transit.Distances(v)[^1],
            };
        })),
        LongName = r.LongName, OrgAbbr = agency.Abbr, OrgId = r.Org, OrgName = agency.Name, RouteColor = r.Color,
        RouteId = r.Id, RouteName = r.Name, RouteType = r.Type, SubAgencyAbbr = (object)null, SubAgencyId = (string)null,
        PdfScheduleUrl = r.Pdf, ServiceType = r.ServiceType, MiddleStopLat = middle.Lat, MiddleStopLon = middle.Lon,
    };
}

object AgencyJson(AgencyData a) => new { OrgAbbr = a.Abbr, OrgId = a.Id, OrgName = a.Name };

/// Route with its directions; each variant's stops carry the times of its next trip.
object FullRouteJson(RouteData r, DateTime now, Func<DirectionData, bool> keep = null, Func<Pattern, Dictionary<string, VehicleData>, object> arrivals = null)
{
    var assigned = transit.Assignments(r, now);
    return new
    {
        OrgId = r.Org, RouteId = r.Id, RouteColor = r.Color, RouteName = r.Name, RouteNameLong = r.LongName,
        ServiceDate = transit.LocalDay(now).ToDateTime(TimeOnly.MinValue), SubAgencyId = (object)null, Type = r.Type,
        Directions = r.Directions.Where(d => keep == null || keep(d)).Select(d => new
        {
            DirectionId = d.Id,
            Arrivals = arrivals?.Invoke(new Pattern(r, d, d.Variants[0]), assigned),
            DirectionVariants = d.Variants.Select(v =>
            {
                var p = new Pattern(r, d, v);
                var distances = transit.Distances(v);
                // The stops of the variant's next trip, in the coming week (a weekday route at the weekend too).
                var next = Enumerable.Range(-1, 10).SelectMany(k => transit.Trips(p, transit.LocalDay(now).AddDays(k))).Where(t => t.EndUtc >= now).OrderBy(t => t.StartUtc).FirstOrDefault();
                var visits = next == null ? new List<Visit>() : v.Stops.Select((_, i) => transit.VisitAt(next, i, assigned)).ToList();
                return new
                {
                    CardinalDirection = d.Cardinal, DestinationName = v.Destination, DirectionVariantId = v.Id,
                    DirectionVariantName = v.Name, RouteName = r.Name, Distance = distances[^1],
                    Shape = new
                    {
                        DirectionVariantID = v.Id,
                        Points = v.Stops.Select((id, i) => new
                        {
                            IsStopLocation = true, transit.StopsById[id].Lat, transit.StopsById[id].Lon,
                            ScheduledTimeUtc = visits.Count > 0 ? visits[i].Scheduled : default,
                        }),
                    },
                    Stops = visits.Select(x => OnStopJson(x, distances)),
                };
            }),
        }),
    };
}

IEnumerable<StopData> StopsNear(double lat, double lon, double miles)
    => data.Stops.Where(s => transit.StopMiles(s, lat, lon) <= miles).OrderBy(s => transit.StopMiles(s, lat, lon));

IResult NotFound(string what) => Results.NotFound(new { Message = what + " not found" });

// Whether one of the texts holds the query, in any case.
bool Holds(string query, params string[] texts) => texts.Any(t => t?.Contains(query.Trim(), StringComparison.OrdinalIgnoreCase) == true);

// ---- transit API: paths of Constants.API ----

var api = app.MapGroup("/Service.svc");

// Routes serving the area around a point, each direction with the next arrivals at its nearest stop.
api.MapGet("/Arrivals", (double lat, double lon, double? radiusMiles) =>
{
    var now = DateTime.UtcNow;
    var near = StopsNear(lat, lon, radiusMiles ?? AreaMiles).ToList();
    var result = new List<(double Miles, object Route)>();
    foreach (var r in data.Routes)
    {
        var assigned = transit.Assignments(r, now);
        var directions = new List<(double Miles, object Direction)>();
        foreach (var d in r.Directions)
        {
            var stop = near.FirstOrDefault(s => d.Variants.Any(v => v.Stops.Contains(s.Id)));
            if (stop == null)
                continue;
            var miles = transit.StopMiles(stop, lat, lon);
            var arrivals = d.Variants.Where(v => v.Stops.Contains(stop.Id))
                .SelectMany(v => transit.VisitsAfter(new Pattern(r, d, v), v.Stops.IndexOf(stop.Id), now, assigned))
                .OrderBy(v => v.Real).Take(3).Select(v => ArrivalJson(v, miles)).ToList();
            directions.Add((miles, new { Arrivals = arrivals, d.Cardinal, DirectionId = d.Id }));
        }
        if (directions.Count > 0)
            result.Add((directions.Min(x => x.Miles), new
            {
                DirectionArrivals = directions.OrderBy(x => x.Miles).Select(x => x.Direction), HasAlerts = transit.HasAlerts(r.Id, now),
                OrgAbbr = transit.AgenciesById[r.Org].Abbr, OrgId = r.Org, RouteId = r.Id, RouteName = r.Name, RouteNameLong = r.LongName,
            }));
    }
    return Results.Json(result.OrderBy(x => x.Miles).Select(x => x.Route));
});

api.MapGet("/FullRouteInfo", (string routeId) =>
    transit.RoutesById.TryGetValue(routeId, out var r) ? Results.Json(FullRouteJson(r, DateTime.UtcNow)) : NotFound("Route"));

// Trips of a direction running now: those with a vehicle report it; scheduled ones are placed by the timetable.
api.MapGet("/CurrentVehiclesOnDirection", (string directionId, bool includingScheduled) =>
{
    var patterns = transit.Patterns.Where(p => p.Direction.Id == directionId).ToList();
    if (patterns.Count == 0)
        return NotFound("Direction");
    var now = DateTime.UtcNow;
    var assigned = transit.Assignments(patterns[0].Route, now);
    var vehicles = new List<object>();
    foreach (var trip in transit.Running(patterns, now))
    {
        var vehicle = assigned.GetValueOrDefault(trip.TripId);
        if (vehicle == null && !includingScheduled)
            continue;
        var v = trip.P.Variant;
        var distances = transit.Distances(v);
        var at = (now - trip.StartUtc).TotalMinutes - (vehicle?.DelaySeconds ?? 0) / 60.0 + v.Minutes[0];
        var k = Math.Max(0, v.Minutes.FindLastIndex(m => m <= at));
        var next = Math.Min(k + 1, v.Stops.Count - 1);
        var share = next == k || at < v.Minutes[0] ? 0 : (at - v.Minutes[k]) / (v.Minutes[next] - v.Minutes[k]);
        StopData a = transit.StopsById[v.Stops[k]], b = transit.StopsById[v.Stops[next]];
        vehicles.Add(new
        {
            Angle = next == k ? (double?)null : Transit.Bearing(a.Lat, a.Lon, b.Lat, b.Lon), Cardinal = trip.P.Direction.Cardinal,
            DeviceId = (object)vehicle?.Id, DistanceFromStart = distances[k] + (distances[next] - distances[k]) * share,
            HeadwayNext = (object)null, HeadwayPrev = (object)null, IsStanding = share == 0, IsTest = false,
            Lat = a.Lat + (b.Lat - a.Lat) * share, Lon = a.Lon + (b.Lon - a.Lon) * share, OrgId = trip.P.Route.Org,
            ReportDateUtc = now, Trip = TripJson(trip, vehicle), VehicleId = vehicle?.Id,
        });
    }
    return Results.Json(new { Offset = OffsetHours(now), ServiceDate = transit.LocalDay(now).ToDateTime(TimeOnly.MinValue), Headways = new List<object>(), Vehicles = vehicles });
});

api.MapGet("/GetItinerary", (string itineraryId) =>
    itineraries.TryGetValue(itineraryId, out var journey) ? Results.Json(journey) : NotFound("Itinerary"));

// Trips between two points: walk to a stop, ride one pattern, walk to the destination (or walk only).
api.MapGet("/BuildTripStartingAt", (double lat1, double lon1, double lat2, double lon2, string startTime, string endTime,
    bool? useBicycles, bool? useTrains, bool? useBuses, bool? useTrams) =>
{
    var leaveAt = transit.ParseTime(startTime);
    var arriveBy = transit.ParseTime(endTime);
    if (leaveAt == null && arriveBy == null)
        leaveAt = DateTime.UtcNow;
    var walkMinutes = (double miles) => Math.Ceiling(miles / data.WalkMph * 3600) / 60;
    var journeys = new List<Journey>();
    var direct = Transit.Miles(lat1, lon1, lat2, lon2);
    if (direct <= data.MaxWalkMiles)
    {
        var start = leaveAt ?? arriveBy.Value.AddMinutes(-walkMinutes(direct));
        journeys.Add(new Journey([Planner.Walk(transit, lat1, lon1, lat2, lon2, start, start.AddMinutes(walkMinutes(direct)), null, null)], 0));
    }
    foreach (var p in transit.Patterns)
    {
        var allowed = p.Route.Type switch { "Metro" => useTrains ?? true, "LightTrain" => useTrams ?? true, _ => useBuses ?? true };
        if (!allowed)
            continue;
        var stops = p.Variant.Stops.Select(id => transit.StopsById[id]).ToList();
        var best = (Board: -1, Alight: -1, Walk: double.MaxValue);
        for (var i = 0; i < stops.Count; i++)
            for (var j = i + 1; j < stops.Count; j++)
            {
                double w1 = transit.StopMiles(stops[i], lat1, lon1), w2 = transit.StopMiles(stops[j], lat2, lon2);
                if (w1 <= data.MaxWalkMiles && w2 <= data.MaxWalkMiles && w1 + w2 < best.Walk && w1 + w2 < direct)
                    best = (i, j, w1 + w2);
            }
        if (best.Board < 0)
            continue;
        var assigned = transit.Assignments(p.Route, DateTime.UtcNow);
        double walk1 = walkMinutes(transit.StopMiles(stops[best.Board], lat1, lon1)), walk2 = walkMinutes(transit.StopMiles(stops[best.Alight], lat2, lon2));
        var around = leaveAt ?? arriveBy.Value;
        var runs = new[] { -1, 0, 1 }.SelectMany(d => transit.Trips(p, transit.LocalDay(around).AddDays(d)))
            .Select(t => (Board: transit.VisitAt(t, best.Board, assigned), Alight: transit.VisitAt(t, best.Alight, assigned)));
        var chosen = leaveAt != null
            ? runs.Where(x => x.Board.Real >= leaveAt.Value.AddMinutes(walk1)).OrderBy(x => x.Board.Real)
            : runs.Where(x => x.Alight.Real.AddMinutes(walk2) <= arriveBy.Value).OrderByDescending(x => x.Alight.Real);
        var agency = transit.AgenciesById[p.Route.Org];
        foreach (var run in chosen.Take(3))
            journeys.Add(new Journey(
            [
                Planner.Walk(transit, lat1, lon1, stops[best.Board].Lat, stops[best.Board].Lon, run.Board.Real.AddMinutes(-walk1), run.Board.Real, null, stops[best.Board]),
                Planner.Ride(transit, run.Board, run.Alight, agency, transit.HasAlerts(p.Route.Id, DateTime.UtcNow)),
                Planner.Walk(transit, stops[best.Alight].Lat, stops[best.Alight].Lon, lat2, lon2, run.Alight.Real, run.Alight.Real.AddMinutes(walk2), stops[best.Alight], null),
            ], agency.Fare));
    }
    var ordered = leaveAt != null ? journeys.OrderBy(j => j.End) : journeys.OrderByDescending(j => j.Start);
    return Results.Json(ordered.Take(5).Select(j =>
    {
        var id = Guid.NewGuid().ToString("N");
        var model = new
        {
            HasAlerts = j.Legs.Any(l => l.HasAlerts), Created = DateTime.UtcNow, DataKey = (object)null,
            EndTimeUTC = j.End, ItineraryId = id, Fare = j.Fare, Legs = j.Legs.Select((l, i) => { l.Ordinal = i + 1; return l; }).ToList(),
            LocalTimeOffset = OffsetHours(j.Start), StartTimeUTC = j.Start,
        };
        itineraries[id] = model;
        return model;
    }).ToList());
});

// Agencies by the distance to their nearest stop.
api.MapGet("/Agencies", (double lat, double lon) => Results.Json(data.Agencies
    .OrderBy(a => data.Stops.Where(s => s.Org == a.Id).Select(s => transit.StopMiles(s, lat, lon)).DefaultIfEmpty(double.MaxValue).Min())
    .Select(a => AgencyJson(a))));

api.MapGet("/AgenciesByBranding", () => Results.Json(data.Branding.Select(id => AgencyJson(transit.AgenciesById[id]))));

IResult RoutesOf(string orgId, Func<RouteData, bool> keep) => transit.AgenciesById.ContainsKey(orgId)
    ? Results.Json(data.Routes.Where(r => r.Org == orgId && keep(r)).Select(RouteJson))
    : NotFound("Agency");

api.MapGet("/AllRoutes", (string orgId) => RoutesOf(orgId, _ => true));
api.MapGet("/Routes", (string orgId) => RoutesOf(orgId, _ => true));
// Routes with at least one trip on today's service day.
api.MapGet("/ActiveRoutes", (string orgId) => RoutesOf(orgId, r =>
    transit.Patterns.Any(p => p.Route == r && transit.Trips(p, transit.LocalDay(DateTime.UtcNow)).Any())));

// Arrivals of a route's direction at a stop from the given time to the end of that service day;
// a service date (a local midnight) gives the whole of that day's service, its own trips only.
api.MapGet("/StopSchedule", (string stopId, string routeId, string cardinalDirection, string serviceDate, bool? realtimeOnly) =>
{
    if (!transit.StopsById.TryGetValue(stopId, out var stop) || !transit.RoutesById.TryGetValue(routeId, out var route))
        return NotFound("Stop or route");
    var from = transit.ParseTime(serviceDate) ?? DateTime.UtcNow;
    var day = transit.LocalDay(from);
    var wholeDay = transit.ToLocal(from).TimeOfDay == TimeSpan.Zero;
    var assigned = transit.Assignments(route, DateTime.UtcNow);
    var arrivals = route.Directions.Where(d => string.Equals(d.Cardinal, cardinalDirection, StringComparison.OrdinalIgnoreCase))
        .SelectMany(d => d.Variants.Where(v => v.Stops.Contains(stopId)).Select(v => new Pattern(route, d, v)))
        .SelectMany(p => transit.VisitsAfter(p, p.Variant.Stops.IndexOf(stopId), wholeDay ? transit.DayStartUtc(day) : from, assigned))
        .Where(v => (wholeDay ? v.Trip.Day == day : v.Trip.Day <= day) && (realtimeOnly != true || v.IsRealtime))
        .OrderBy(v => v.Real).Select(v => ArrivalJson(v, 0));
    return Results.Json(arrivals);
});

// Every route serving a stop, with the directions through it and their next arrivals there.
api.MapGet("/StopArrivals", (string stopId) =>
{
    if (!transit.StopsById.TryGetValue(stopId, out var stop))
        return NotFound("Stop");
    var now = DateTime.UtcNow;
    var routes = data.Routes.Where(r => r.Directions.Any(d => d.Variants.Any(v => v.Stops.Contains(stopId))))
        .Select(r => FullRouteJson(r, now, d => d.Variants.Any(v => v.Stops.Contains(stopId)), (p, assigned) =>
            p.Direction.Variants.Where(v => v.Stops.Contains(stopId))
                .SelectMany(v => transit.VisitsAfter(p with { Variant = v }, v.Stops.IndexOf(stopId), now, assigned))
                .OrderBy(v => v.Real).Take(3).Select(v => ArrivalJson(v, 0)).ToList()));
    return Results.Json(new { StopId = stopId, Stop = StopJson(stop), Routes = routes });
});

// Directions and variants of a route with the service days each variant runs.
api.MapGet("/ScheduleRouteInfo", (string routeId) =>
{
    if (!transit.RoutesById.TryGetValue(routeId, out var r))
        return NotFound("Route");
    var now = DateTime.UtcNow;
    object Calendar(string dayType) => new
    {
        Monday = dayType == "weekday", Tuesday = dayType == "weekday", Wednesday = dayType == "weekday", Thursday = dayType == "weekday",
        Friday = dayType == "weekday", Saturday = dayType == "saturday", Sunday = dayType == "sunday",
    };
    return Results.Json(new
    {
        OrgId = r.Org, RouteId = r.Id, RouteColor = r.Color, RouteName = r.Name, RouteNameLong = r.LongName,
        ServiceDate = transit.LocalDay(now).ToDateTime(TimeOnly.MinValue), SubAgencyId = (object)null, Type = r.Type,
        Directions = r.Directions.Select(d => new
        {
            DirectionId = d.Id,
            DirectionVariants = d.Variants.Select(v => new
            {
                CardinalDirection = d.Cardinal, DestinationName = v.Destination, DirectionVariantId = v.Id, DirectionVariantName = v.Name,
                RouteName = r.Name, FromStopName = transit.StopsById[v.Stops[0]].Name, ToStopName = transit.StopsById[v.Stops[^1]].Name,
                Services = v.Runs.Where(x => Transit.Starts(x.Value).Any())
                    .Select(x => new { ServiceId = $"{r.Org}_{x.Key}", Calendar = Calendar(x.Key) }),
            }),
        }),
    });
});

api.MapGet("/StopsInArea", (double lat, double lon, double? radiusMiles) =>
    Results.Json(StopsNear(lat, lon, radiusMiles ?? 1.0).Select(StopJson)));

// Routes, stops and places whose names hold the query; stops and places nearest first.
api.MapGet("/SearchV2", (double lat, double lon, string query) =>
{
    return Results.Json(new
    {
        Places = data.Places.Where(p => Holds(query, p.Name, p.Address)).Select(p => new { p.Name, p.Address, p.Lat, p.Lon, Distance = Transit.Miles(lat, lon, p.Lat, p.Lon) })
            .OrderBy(p => p.Distance).Take(20),
        Routes = data.Routes.Where(r => Holds(query, r.Name, r.LongName)).OrderBy(r => r.Name).Select(RouteJson),
        Stops = data.Stops.Where(s => Holds(query, s.Name, s.Code)).OrderBy(s => transit.StopMiles(s, lat, lon)).Take(20).Select(StopJson),
    });
});

api.MapGet("/RouteIncidents", (string routeId) => transit.RoutesById.ContainsKey(routeId)
    ? Results.Json(transit.ActiveIncidents(routeId, DateTime.UtcNow).Select(i => new { i.Description, i.Id }))
    : NotFound("Route"));

api.MapGet("/ZipCars", () => Results.Json(data.ZipCars.Select(s => new { s.Address, s.Name, s.Lat, s.Lon, Type = 3, s.Landmark, s.LocationText, s.Vendor })));
api.MapGet("/RentalCars", () => Results.Json(data.RentalCars.Select(s => new { s.Address, s.Name, s.Lat, s.Lon, Type = 2, s.Landmark, s.LocationText, s.Vendor })));
api.MapGet("/CarsToGo", () => Results.Json(data.CarsToGo.Select(s => new { s.Address, s.Name, s.Lat, s.Lon, Type = 1, s.Exterior, s.Fuel, s.Interior })));
api.MapGet("/BicycleStations", () => Results.Json(data.BikeStations.Select(s => new { s.Address, s.Name, s.Lat, s.Lon, Type = 0, NumberOfBikes = s.Bikes, NumberOfEmptyDocks = s.Docks - s.Bikes })));

api.MapGet("/AutocompleteAddress", (string address, double lat, double lon) => Results.Json(new
{
    Addresses = data.Places.Where(p => Holds(address, p.Name, p.Address))
        .OrderBy(p => Transit.Miles(lat, lon, p.Lat, p.Lon))
        .Select(p => new { FullAddress = p.Address, p.Lat, p.Lon, PlaceId = p.Id, MainText = p.Name }),
    Query = address,
}));

// Status of the asked version against the versions the data file lists for the app and platform.
api.MapGet("/VersionInfo", (string appId, string version, string platform, string osVersion) =>
{
    var known = data.Apps.FirstOrDefault(a => a.AppId == appId
        && (string.Equals(a.Platform, platform, StringComparison.OrdinalIgnoreCase) || platform == (a.Platform == "Ios" ? "0" : "1")));
    var asked = known?.Versions.FirstOrDefault(v => v.Version == version);
    if (asked == null)
        return NotFound("Version");
    var latest = known.Versions.OrderBy(v => Version.Parse(v.Version)).Last();
    var status = known.Discontinued ? 3
        : Version.Parse(version) < Version.Parse(known.Minimum) ? 2
        : Version.Parse(version) < Version.Parse(latest.Version) ? 1 : 0;
    return Results.Json(new
    {
        Status = status, Platform = known.Platform == "Ios" ? 0 : 1, ReleaseDate = asked.Released, CurrentVersionReleaseDate = latest.Released,
        Version = version, OsVersion = osVersion, CurrentVersion = latest.Version, Message = status == 0 ? null : known.Message,
    });
});

api.MapPost("/RegisterOnNotificationHub", (HubRegistration registration) =>
{
    if (string.IsNullOrEmpty(registration?.InstallationId) || string.IsNullOrEmpty(registration.PushToken))
        return Results.BadRequest(false);
    hubRegistrations[registration.InstallationId] = registration;
    Console.WriteLine($"  registered {registration.Platform} installation {registration.InstallationId}: token {registration.PushToken}");
    return Results.Json(true);
});

// Keeps the latest battery reading of each beacon of the agency.
api.MapPost("/SubmitBeaconHealthInfo", (string orgId, List<BeaconHealth> readings) =>
{
    if (!transit.AgenciesById.ContainsKey(orgId))
        return NotFound("Agency");
    foreach (var reading in readings.Where(r => !string.IsNullOrEmpty(r.SBeaconId)))
    {
        beaconHealth[orgId + "/" + reading.SBeaconId] = reading;
        Console.WriteLine($"  beacon {orgId}/{reading.SBeaconId}: battery {reading.Battery.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
    }
    return Results.Json(true);
});

var tech = app.MapGroup("/TechDataService.svc");

// The address of the nearest place.
tech.MapGet("/GetAddress", (double lat, double lon) =>
    Results.Json(data.Places.OrderBy(p => Transit.Miles(lat, lon, p.Lat, p.Lon)).Select(p => p.Address).FirstOrDefault()));

tech.MapGet("/FindAddress", (string region, string query) =>
{
    var results = data.Places.Where(p => string.Equals(p.Region, region, StringComparison.OrdinalIgnoreCase) && Holds(query, p.Name, p.Address))
        .Select(p => new { distance = 0.0, formatted_address = p.Address, geometry = new { location = new { lat = p.Lat, lng = p.Lon } } }).ToList();
    return Results.Json(new { results, status = results.Count > 0 ? "OK" : "ZERO_RESULTS" });
});

// ---- sign-in and fare pages ----

app.MapPost("/connect/token", (HttpRequest request) => SignIn.Token(request, data));
app.MapGet("/{**page}", (string page, HttpRequest request) => FarePages.Page(page ?? "", request, data));

app.Run();

public record HubRegistration(string InstallationId, string Platform, string PushToken, List<string> Tags);
public record BeaconHealth(string SBeaconId, float Battery, DateTime UpdatedUtc);
