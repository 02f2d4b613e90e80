/*
 * Maps the selected service types to the text values the API expects, in a fixed order and without
 * duplicates. For example, [MetroRail, LocalBus, LocalBus] gives ["LOCAL BUS", "METRORAIL"]. Any
 * other value adds nothing, and an empty list gives an empty result.
 */
using System.Collections.Generic;
using System.Linq;

namespace SytaRio.Core
{
    public static class ServiceTypes
    {
        public static List<string> ToApiValues(this List<ServiceType> serviceTypes)
        {
            List<string> serviceTypeValues = new();
            if (serviceTypes.Contains(ServiceType.LocalBus))
            {
                serviceTypeValues.Add("LOCAL BUS");
            }

            if (serviceTypes.Contains(ServiceType.ParkAndRideBus))
            {
                serviceTypeValues.Add("PARK & RIDE");
            }

            if (serviceTypes.Contains(ServiceType.MetroRail))
            {
                serviceTypeValues.Add("METRORAIL");
            }

            if (serviceTypes.Contains(ServiceType.MetroRapid))
            {
                serviceTypeValues.Add("METRORAPID");
            }

            return serviceTypeValues;
        }
    }
}
