/*
 * Holds an incident's identifier and its description text.
 */
namespace SytaRio.Core.Entities
{
    public class IncidentSimple
    {
        public string Description { get; set; }

        public string Id { get; set; }
    }
}
