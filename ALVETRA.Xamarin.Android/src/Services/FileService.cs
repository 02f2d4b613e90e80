/*
 * Stores, reads and deletes files by name inside the app's private files directory, resolving each
 * name through GetFileStreamPath, which rejects names containing a path separator. RootFolder,
 * NativePath and GetAbsolutePath expose that same location as a folder, a native path or a URL.
 */
using Android.App;
using Microsoft.Extensions.Logging;
using MvvmCross;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Java.IO;
using Stream = System.IO.Stream;

namespace ALVETRA.Xamarin.Android.Services
{
    public class FileService : IFileService
    {
        public FileService()
        {
        }

        /// <summary>
        /// The app's private files directory, where the files of this service are kept.
        /// </summary>
        public static string RootFolder => Application.Context.FilesDir.AbsolutePath;

        /// <summary>
        /// Stores the file in the app's private files directory, copying the stream's bytes as they are.
        /// </summary>
        public void SaveFile(string fileName, Stream source)
        {
            var file = Application.Context.GetFileStreamPath(fileName);
            // CreateNewFile only creates the file if it is missing; File.Create then truncates it,
            // so an existing file with the same name is overwritten.
            file.CreateNewFile();

            using (var writer = System.IO.File.Create(file.AbsolutePath))
            {
                // Copies from the stream's current position to its end; the caller keeps ownership
                // of source.
                source.CopyTo(writer);
                writer.Flush();
            }
        }

        public void DeleteFile(string fileName)
        {
            if (!IsFileExists(fileName))
                return;

            var file = Application.Context.GetFileStreamPath(fileName);
            // A failed delete is only logged at debug level and never thrown.
            if (!file.Delete())
            {
                Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger("FS").LogDebug($"Failed to delete {fileName} file");
            }
        }

        public bool IsFileExists(string fileName)
        {
            var file = Application.Context.GetFileStreamPath(fileName);
            return file.Exists();
        }

        public string GetAbsolutePath(string fileName)
        {
            var file = Application.Context.GetFileStreamPath(fileName);
            // Returns a file: URL string rather than the plain path that NativePath gives.
            return file.ToURL().ToString();
        }

        public Stream OpenRead(string fileName)
        {
            // Returns null for a missing file; the caller must dispose the returned stream.
            if (!IsFileExists(fileName))
                return null;

            return System.IO.File.OpenRead(NativePath(fileName));
        }

        public string NativePath(string fileName)
        {
            return Application.Context.GetFileStreamPath(fileName).AbsolutePath;
        }

        public string[] GetFilesInPackage()
        {
            // Lists names of the private files directory's entries only, not full paths.
            return Application.Context.FileList();
        }
    }
}
