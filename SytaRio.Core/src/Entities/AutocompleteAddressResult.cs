/*
 * Pairs an array of autocomplete addresses with a query string.
 */
namespace SytaRio.Core.Entities
{
    public class AutocompleteAddressResult
    {
        public AutocompleteAddress[] Addresses;  
        public string Query;
        public AutocompleteAddressResult()
        {

        }
    }
    
}
