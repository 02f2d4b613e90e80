/*
 * Holds a transit agency's abbreviation, identifier and display name as plain data.
 */
namespace SytaRio.Core.Entities
{
    public class Agency
    {
        public string OrgAbbr { get; set; }
        public string OrgId { get; set; }
        public string OrgName { get; set; }
    }
}
