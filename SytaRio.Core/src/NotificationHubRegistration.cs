/*
 * Record of one hub registration attempt: time, installation id, token and tags.
 */
using System;

namespace SytaRio.Core
{
    public class NotificationHubRegistration
    {
        public DateTime DateTimeUtc { get; set; }
        public string? InstallationId { get; set; }
        public string? NotificationToken { get; set; }
        public List<string>? Tags { get; set; }
    }
}
