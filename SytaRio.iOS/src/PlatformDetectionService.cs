/*
 * Reports fixed iOS platform details, set once in the constructor, and offers a call that exits
 * the process.
 */
using System.Threading.Tasks;
using SytaRio.Core;

namespace SytaRio.iOS
{
    public class PlatformDetectionService : IPlatformDetectionService
    {
        public VersionPlatform Platform { get; }

        public string AppId { get; }
        public string UriToAppDetails { get; }

        public PlatformDetectionService()
        {
            Platform = VersionPlatform.Ios;
            AppId = "idYOUR_APP_STORE_ID";
            // Built once from AppId, so AppId must already hold its final value when this line
            // runs.
            UriToAppDetails = "itms://itunes.apple.com/us/app/apple-store/" + AppId + "?mt=8";
        }

        /// <summary>
        /// Ends the app's process; nothing runs after it.
        /// </summary>
        public Task TerminateApp()
        {
            System.Environment.Exit(0);
            return Task.CompletedTask;
        }
    }
}
