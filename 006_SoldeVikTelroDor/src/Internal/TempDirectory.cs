/*
 * Creates a directory under the system temp path and removes it, with all its contents, when
 * disposed. Resolve builds the path through CreateTempDirectoryPath and stores it, and that stored
 * path is what Dispose deletes. Calling the static method directly creates a directory that
 * nothing tracks.
 */
using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TempDirectory : IResolver, System.IDisposable
    {
        private string path;

        private bool disposed;

        /// <summary>
        /// A null or empty name is replaced by one from Path.GetRandomFileName. If a directory with
        /// the given name already exists, it is reused rather than replaced.
        /// </summary>
        public static string CreateTempDirectoryPath(string name = null)
        {
            string tempPath = Path.GetTempPath();
            if (string.IsNullOrEmpty(name))
            {
                name = Path.GetRandomFileName();
            }
            string text = Path.Combine(tempPath, name);
            CreateDirectory(text);
            return text;
        }

        /// <summary>
        /// Each call overwrites the stored path, so after two calls only the last directory is
        /// deleted on Dispose.
        /// </summary>
        public string Resolve(string name = null)
        {
            return this.path = CreateTempDirectoryPath(name);
        }

        private static void CreateDirectory(string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
        }

        private static void DeleteDirectory(string directoryPath)
        {
            if (string.IsNullOrEmpty(directoryPath))
            {
                return;
            }
            // Deletion is recursive, and any failure, such as a file still in use, is swallowed so
            // that Dispose does not throw.
            try
            {
                Directory.Delete(directoryPath, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The flag is set even when deletion fails, so a second Dispose does not retry. Before any
        /// Resolve the path is null and nothing is deleted.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            DeleteDirectory(this.path);
            this.disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
