/*
 * Data holder for a transit agency's abbreviation, id and name.
 */
using System;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class Agency
    {
        public Agency()
        {
        }

        public String OrgAbbr { get; set; }
        public String OrgId { get; set; }
        public String OrgName { get; set; }
    }
}
