// Stand-in for Microsoft.Maui.ApplicationModel.DataTransfer (Microsoft.Maui.Essentials): sharing a
// file hands the request to the share sheet the device player provides.
namespace Microsoft.Maui.ApplicationModel.DataTransfer
{
    public interface IShare
    {
        Task RequestAsync(ShareFileRequest request);
    }

    public static class Share
    {
        public static IShare Default { get; private set; }

        public static void SetDefault(IShare implementation) => Default = implementation;

        public static Task RequestAsync(ShareFileRequest request) => Default.RequestAsync(request);
    }

    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public ShareFileRequest(ShareFile file)
        {
            File = file;
        }

        public ShareFile File { get; }
    }
}
