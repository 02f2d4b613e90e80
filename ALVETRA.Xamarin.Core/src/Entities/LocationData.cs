namespace ALVETRA.Xamarin.Core.Entities
{
    /// <summary>
    /// A point on the map with its address.
    /// </summary>
    public class LocationData
    {
        public double Lat { get; set; }

        public double Lng { get; set; }

        public string Address { get; set; }
    }
}
