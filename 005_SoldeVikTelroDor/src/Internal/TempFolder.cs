/*
 * Creates temporary directories and deletes them on disposal. The static CreateTempFolder builds a
 * path under a root from SharedHolder331.dcyd, generates a name when the given one fails the cnwv
 * check, and makes sure the directory exists. Instances delete only the path last recorded by
 * GetPath, and only once.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TempFolder : IPathProvider, IDisposable
    {
        private string _path;

        private bool _disposed;

        public static string CreateTempFolder(string name = null)
        {
            string tempRoot = SharedHolder331.dcyd();

            if (SingletonHolder2215.cnwv(name))
            {
                name = actl.efmk();
            }

            string path = Slot153.cotu(tempRoot, name);

            EnsureDirectory(path);

            return path;
        }

        public string GetPath(string name = null)
        {return _path = SelfHolder403.fjyn(name);
        }

        private static void EnsureDirectory(string path)
        {
            // The directory is created only when the cuhq check reports it absent, so repeated
            // calls with the same path are harmless.
            if (!InstanceHolder4717.cuhq(path))
            {
                StaticInstanceHolder419.crbw(path);
            }
        }

        private static void DeleteDirectory(string path)
        {
            if (SingletonHolder2215.cnwv(path))
            {
                return;
            }

            // Deletion is recursive, and any exception is swallowed so that Dispose never throws.
            try
            {
                actw.efng(path, true);
            }
            catch
            {
                // ignored
            }
        }

        private void Dispose(bool disposing)
        {
            // The _disposed flag makes a second Dispose call do nothing.
            if (_disposed)
            {
                return;
            }

            DeleteDirectory(_path);

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);

            InstanceHolder4098.cucw(this);
        }
    }
}
