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
            // Fixed for this build target; the store link is built from AppId.
            Platform = VersionPlatform.Ios;
            AppId = "idYOUR_APP_STORE_ID";
            UriToAppDetails = "itms://itunes.apple.com/us/app/apple-store/" + AppId + "?mt=8";
        }
    }
}
