using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    #region Kml Stream Source

    /// <summary>
    /// Provides a source for a Kml file or a Kml zip archive.
    /// </summary>
    internal static class KmlSourceFactory
    {
        /// <summary>
        /// Opens a kml file or a kml zip file.
        /// </summary>
        /// <param name="filePath">Full path to the kml file.</param>
        /// <param name="checkExtension">Choose the reader by the file extension (.kml or .kmz).</param>
        /// <returns><see cref="IKmlSource"/></returns>
        public static IKmlSource Open(string filePath, bool checkExtension = true)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            if (filePath.Length == 0)
            {
                throw new ArgumentException(KmlMessages.NoDirectoryAllowed, nameof(filePath));
            }

            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException();
            }

            return checkExtension ? OpenByExtension(filePath) : Open(filePath);
        }

        /// <summary>
        /// Opens a kml zip file.
        /// </summary>
        /// <param name="filePath">Full path to the kml file.</param>
        /// <returns><see cref="IKmlSource"/></returns>
        private static IKmlSource Open(string filePath)
        {
            try //To open a Kmz file
            {
                return new KmlArchiveSource(filePath);
            }
            catch //Could not open a Kmz file
            {
                return new KmlFileSource(filePath);
            }
        }

        /// <summary>
        /// Opens a kml xml file or zip file.
        /// The data for the KML file to open.
        /// </summary>
        /// <param name="filePath">Full path to the kml file.</param>
        /// <returns><see cref="IKmlSource"/></returns>
        private static IKmlSource OpenByExtension(string filePath)
        {
            string extension = Path.GetExtension(filePath);
            if (string.Compare(extension, KmlFiles.KmlExtension, StringComparison.OrdinalIgnoreCase) == 0) //Reading a Kml file
            {
                return new KmlFileSource(filePath);
            }
            else if (string.Compare(extension, KmlFiles.KmzExtension, StringComparison.OrdinalIgnoreCase) == 0) //Reading a Kmz file
            {
                return new KmlArchiveSource(filePath);
            }

            throw new ArgumentException(KmlMessages.NotKmlExtensionAllowed);
        }
    }

    #endregion

    #region KmlFileSource class

    internal sealed class KmlFileSource : IKmlSource, IDisposable
    {
        private readonly string kmlPath;
        private readonly string kmlDirec;

        /// <summary>
        /// Initializes a new instance of the <see cref="KmlFileSource"/> class.
        /// </summary>
        /// <param name="kmlPath">Path of the kml file</param>
        internal KmlFileSource(string kmlPath)
        {
            this.kmlPath = kmlPath;
            kmlDirec = Path.GetDirectoryName(kmlPath);
        }

        /// <summary>
        /// Path of the kml file.
        /// </summary>
        public string KmlPath
        {
            get { return kmlPath; }
        }

        public string FileName
        {
            get { return kmlDirec; }
        }

        public void Dispose()
        {
        }
    }

    #endregion

    #region Kmz file

    internal sealed class KmlArchiveSource : IKmlSource, IDisposable
    {
        private readonly string kmlPath;
        private readonly string kmlDirec;
        private readonly TempFolder temporaryDirectory = new TempFolder();

        internal KmlArchiveSource(string filePath)
        {
            string temporaryDirectoryPath = temporaryDirectory.GetPath();
            try
            {
                ExtractArchive(filePath, temporaryDirectoryPath);
            }
            catch (Exception e)
            {
                throw ArgumentGISException.Create(KmlMessages.CannotUnZip, e);
            }

            string path = Directory.EnumerateFiles(temporaryDirectoryPath, @"*.kml", SearchOption.AllDirectories)
                .FirstOrDefault();

            #region Argument validation

            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException(KmlMessages.KmlNotFound);
            }

            #endregion

            kmlPath = path;
            kmlDirec = Path.GetDirectoryName(kmlPath);
        }

        private static void ExtractArchive(string filePath, string directoryPath)
        {
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read))
                {
                    archive.ExtractToDirectory(directoryPath, true);
                }
            }
        }

        #region IKmlSource Members

        public string KmlPath
        {
            get { return kmlPath; }
        }

        public string FileName
        {
            get { return kmlDirec; }
        }

        #endregion
        
        public void Dispose()
        {
            temporaryDirectory.Dispose();
        }
    }

    #endregion
}
