/*
 * Shapes of an address autocomplete response: the matched addresses together with the query they
 * answer, each address holding its full text and a latitude and longitude.
 */
namespace SytaRio.Core.ServiceLayer.Entities
{
    public class AutocompleteAddressResult
    {
        public AutocompleteAddress[] Addresses;
        public string Query;
    }

    public class AutocompleteAddress
    {
        public AutocompleteAddress()
        {
        }

        public string FullAddress
        {
            get;
            set;
        }

        public double Lat
        {
            get;
            set;
        }

        public double Lon
        {
            get;
            set;
        }
    }
}
