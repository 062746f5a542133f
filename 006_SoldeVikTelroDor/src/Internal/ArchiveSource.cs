/*
 * Opens a zip archive by extracting all of it into a path taken from its TempDirectory. It then
 * picks the first file under that path, searching every subfolder, that matches a fixed search
 * pattern, and exposes it through Path3 and FileName. Construction throws if extraction fails,
 * wrapping the cause, or if no file matches. Dispose hands the TempDirectory to
 * SingletonHolder0793.Release, so the extracted file has to be read before disposing.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ArchiveSource : IResource, System.IDisposable
    {
        private readonly string path;
        private readonly string fileName;
        private readonly TempDirectory tempDirectory = SingletonHolder0713.Create();

        internal ArchiveSource(string archivePath)
        {
            string extractPath = SingletonHolder0723.GetPath(tempDirectory, null);
            try
            {
                ExtractArchive(archivePath, extractPath);
            }
            catch (System.Exception ex)
            {
                throw SingletonHolder0743.CreateException(StringDecoder.Decode("", 61204), ex);
            }
            // FirstOrDefault gives null when nothing matches, which the next check turns into an
            // exception; with several matches, the one GetFiles lists first wins.
            string documentPath = Directory.GetFiles(extractPath, StringDecoder.Decode("", 59452), SearchOption.AllDirectories).FirstOrDefault();
            if (SpatialReferenceStringChecker.IsNullOrEmpty(documentPath))
            {
                throw SingletonHolder0763.CreateException(StringDecoder.Decode("", 58639));
            }
            path = documentPath;
            fileName = PathHelper.Normalize(documentPath);
        }

        private static void ExtractArchive(string archivePath, string destination)
        {
            using (FileStream stream = new FileStream(archivePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read))
                {
                    // The true argument lets extraction overwrite files already present at the
                    // destination.
                    archive.ExtractToDirectory(destination, true);
                }
            }
        }

        public string Path3
        {
            get
            {
                return path;
            }
        }
        public string FileName
        {
            get
            {
                return fileName;
            }
        }

        public void Dispose()
        {
            SingletonHolder0793.Release(tempDirectory);
        }
    }
}
