namespace SytaRio.Core
{
    /// <summary>
    /// The route types the API names in RouteType (a string), as constants for comparisons.
    /// </summary>
    public static class RouteTypeEx
    {
        public const string Bus = "Bus";
        public const string LightTrain = "LightTrain";
        public const string Metro = "Metro";
        public const string Bicycle = "Bicycle";
        public const string Walk = "Walk";
    }
}
