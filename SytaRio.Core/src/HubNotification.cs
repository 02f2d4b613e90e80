/*
 * JSON shape of a push payload: the alert text under "aps" and an optional web link.
 */
using Newtonsoft.Json;

namespace SytaRio.Core
{
    public class HubNotification
    {
        [JsonProperty("aps")]
        public HubAps? Aps { get; set; }

        [JsonProperty("webUrl")]
        public string? WebUrl { get; set; }
    }

    public class HubAps
    {
        [JsonProperty("alert")]
        public string? Alert { get; set; }
    }

}
