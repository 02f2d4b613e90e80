using System.IO;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface IFileService
    {
        /// <summary>
        /// Writes the source stream to the given file name.
        /// </summary>
        void SaveFile(string fileName, Stream source);

        void DeleteFile(string fileName);

        bool IsFileExists(string fileName);

        string GetAbsolutePath(string fileName);

        /// <summary>
        /// Lists the files shipped in the package.
        /// </summary>
        string[] GetFilesInPackage();

        /// <summary>
        /// Opens a saved file for reading; null when there is no such file.
        /// </summary>
        Stream OpenRead(string fileName);

        /// <summary>
        /// Full path of a saved file, for sharing it with other apps.
        /// </summary>
        string NativePath(string fileName);
    }
}
