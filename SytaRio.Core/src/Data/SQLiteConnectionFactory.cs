using System;
using System.IO;
using SQLite;

namespace SytaRio.Core.Data
{
    /// <summary>
    /// Opens SQLite databases by file name.
    /// </summary>
    public interface ISQLiteConnectionFactory
    {
        ISQLiteConnection Create(string fileName);
    }

    /// <summary>
    /// Keeps the databases in the app's local data folder.
    /// </summary>
    public class SQLiteConnectionFactory : ISQLiteConnectionFactory
    {
        public ISQLiteConnection Create(string fileName)
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return new SQLiteConnection(Path.Combine(folder, fileName));
        }
    }
}
