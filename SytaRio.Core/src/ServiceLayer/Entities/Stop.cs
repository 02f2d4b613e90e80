/*
 * A transit stop with coordinates, codes, ids and a name, plus two derived display names that are
 * marked JsonIgnore so Newtonsoft.Json does not serialize them.
 */
using System;
using Newtonsoft.Json;

namespace SytaRio.Core.ServiceLayer.Entities
{
    public class Stop
    {
        public Stop()
        {
        }

        public double Lat { get; set; }
        public double Lon { get; set; }
        public string OrgAbbr { get; set; }
        public string OrgId { get; set; }
        public string StopCode { get; set; }
        public string StopId { get; set; }
        public string StopName { get; set; }

        private string _displayName;
        [JsonIgnore]
        public string DisplayName
        {
            get
            {
                // Built once and cached: "Main and 5th Avenue North" becomes "MAIN & 5TH AVE
                // NORTH", but "Main Avenue" stays "MAIN AVENUE" because each match needs a space
                // on both sides. A null StopName yields null, which is not cached. Once a value is
                // cached, later changes to StopName no longer affect it.
                return _displayName ??
                    (_displayName = StopName?
                        .ToUpperInvariant()
                        // Change some of the common stop name entries
                        .Replace(" AND ", " & ")
                        .Replace(" AVENUE ", " AVE "));
            }
        }


        [JsonIgnore]
        public string DisplayNameWithStopCode
        {
            get
            {
                // A null, empty or whitespace StopCode gives DisplayName alone; otherwise the code
                // is appended, as in "MAIN & 5TH AVE (1234)".
                return string.IsNullOrWhiteSpace(StopCode) ? DisplayName : $"{DisplayName} ({StopCode})";
            }
        }

        /// <summary>
        /// A single shared instance with every property at its default, so its DisplayName is null.
        /// </summary>
        public static readonly Stop Empty = new Stop();
    }
}
