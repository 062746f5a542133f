/*
 * Chooses the IResource for a path after checking that it is non-null, non-empty and accepted by
 * ContentValidator.Exists. With detectFormat set, it tries the path as an archive and falls back
 * to a plain file. Otherwise it picks by extension and throws for any extension other than the two
 * it knows.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SourceFactory
    {
        public static IResource Open(string path, bool detectFormat = true)
        {
            if (path == null)
            {
                throw ExceptionFactory.ArgumentNull(StringDecoder.Decode("", 60660));
            }
            if (path.Length == 0)
            {
                throw SharedInstanceHolder291.CreateArgumentException(StringDecoder.Decode("", 63454), StringDecoder.Decode("", 60660));
            }
            if (!ContentValidator.Exists(path))
            {
                throw SingletonHolder0663.CreateException();
            }
            if (detectFormat)
            {
                return OpenByContent(path);
            }
            return OpenByExtension(path);
        }

        private static IResource OpenByContent(string path)
        {
            try
            {
                // Any exception from ArchiveSource sends the path to FileSource instead, whether
                // the file is not a zip or holds no matching document.
                return new ArchiveSource(path);
            }
            catch
            {
                return new FileSource(path);
            }
        }

        private static IResource OpenByExtension(string path)
        {
            // Both extension comparisons ignore case, so upper- and lower-case forms select the
            // same source.
            string extension = ExtensionHelper.GetExtension(path);
            if (string.Equals(extension, StringDecoder.Decode("", 61937), StringComparison.OrdinalIgnoreCase))
            {
                return new FileSource(path);
            }
            if (string.Equals(extension, StringDecoder.Decode("", 63496), StringComparison.OrdinalIgnoreCase))
            {
                return new ArchiveSource(path);
            }
            throw SingletonHolder3432.CreateException(StringDecoder.Decode("", 59847));
        }
    }
}
