/*
 * Wraps a file on disk as an IResource without copying or extracting it: Path2 returns the path as
 * given and FileName its PathHelper.Normalize form, and Dispose has nothing to release.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FileSource : IResource, IDisposable
    {
        private readonly string path;
        private readonly string fileName;
        internal FileSource(string path)
        {
            this.path = path;
            fileName = PathHelper.Normalize(path);
        }

        public string Path2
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
        }
    }
}
