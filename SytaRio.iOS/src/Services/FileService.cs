/*
 * Saves, opens, lists and deletes files by bare name in one flat root folder. Every method builds
 * its full path through NativePath.
 */
using System;
using System.IO;
using System.Linq;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using MvvmCross;

namespace SytaRio.iOS.Services
{
    /// <summary>
    /// The files of this service are kept in the app's Documents folder.
    /// </summary>
    public class FileService : IFileService
    {
        private static string RootFolder => Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        public void SaveFile(string fileName, Stream source)
        {
            // CreateDirectory does nothing when the folder already exists, and it lets the first
            // save succeed on a fresh install.
            Directory.CreateDirectory(RootFolder);
            // File.Create truncates a file of the same name, so a save overwrites it. The copy
            // starts at the source's current position, and the source stream is left open.
            using var file = File.Create(NativePath(fileName));
            source.CopyTo(file);
        }

        public void DeleteFile(string fileName)
        {
            if (!IsFileExists(fileName))
                return;

            // Only an IOException, such as the file being in use, is logged at debug level and
            // ignored; any other exception propagates.
            try
            {
                File.Delete(NativePath(fileName));
            }
            catch (IOException)
            {
                Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger("FS").LogDebug($"Failed to delete {fileName} file");
            }
        }

        public bool IsFileExists(string fileName) => File.Exists(NativePath(fileName));

        /// <summary>
        /// A file URL string rather than a plain file system path.
        /// </summary>
        public string GetAbsolutePath(string fileName) => new Uri(NativePath(fileName)).AbsoluteUri;

        /// <summary>
        /// Lists only top-level file names without their paths, and gives an empty array when the
        /// folder is absent.
        /// </summary>
        public string[] GetFilesInPackage()
            => Directory.Exists(RootFolder) ? Directory.GetFiles(RootFolder).Select(Path.GetFileName).ToArray() : new string[0];

        /// <summary>
        /// A missing file gives null rather than an exception; the caller owns the returned stream
        /// and must dispose it.
        /// </summary>
        public Stream OpenRead(string fileName) => IsFileExists(fileName) ? File.OpenRead(NativePath(fileName)) : null;

        /// <summary>
        /// As Path.Combine does, a rooted fileName replaces the root folder entirely.
        /// </summary>
        public string NativePath(string fileName) => Path.Combine(RootFolder, fileName);
    }
}
