/*
 * Creates an empty file under the system temp path and deletes it when disposed. Resolve makes the
 * file through CreateTempFilePath and keeps its path for Dispose. Calling the static method
 * directly leaves the file untracked.
 */
using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TempFile : IResolver, System.IDisposable
    {
        private string path;

        private bool disposed;

        /// <summary>
        /// With no name, Path.GetRandomFileName picks one. A named file that already exists keeps
        /// its contents, and a later Dispose after Resolve still deletes it.
        /// </summary>
        public static string CreateTempFilePath(string name = null)
        {
            string tempPath = Path.GetTempPath();
            if (string.IsNullOrEmpty(name))
            {
                name = Path.GetRandomFileName();
            }
            string text = Path.Combine(tempPath, name);
            CreateFile(text);
            return text;
        }

        /// <summary>
        /// The stored path is overwritten on each call, so only the most recent file is removed on
        /// Dispose.
        /// </summary>
        public string Resolve(string name = null)
        {
            return this.path = CreateTempFilePath(name);
        }

        private static void CreateFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                // File.Create returns an open stream, and disposing it at once releases the handle
                // so that later code can open or delete the file.
                System.IO.FileStream fileStream = File.Create(filePath);
                try
                {
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Dispose();
                    }
                }
            }
        }

        private static void DeleteFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            // Errors from File.Delete are ignored, so Dispose does not throw when the file is
            // locked or cannot be deleted.
            try
            {
                File.Delete(filePath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The disposed flag turns repeat calls into no-ops and is set even if the delete failed.
        /// With no prior Resolve the path is null and DeleteFile returns early.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            DeleteFile(this.path);
            this.disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
