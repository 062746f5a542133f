using System;
using System.IO;

namespace TelroDor.Tests
{
    // A file the code keeps in the user's application data (its own path), which a test makes it write: on Dispose the file is put
    // back as it was, or removed with the folders made for it.
    internal sealed class UserFile : IDisposable
    {
        private readonly string _path;
        private readonly byte[] _content;
        private readonly string _madeFolder;

        public UserFile(string path)
        {
            _path = path;
            _content = File.Exists(_path) ? File.ReadAllBytes(_path) : null;
            for (string folder = Path.GetDirectoryName(_path); !string.IsNullOrEmpty(folder) && !Directory.Exists(folder); folder = Path.GetDirectoryName(folder))
                _madeFolder = folder;
        }

        public void Dispose()
        {
            if (_content != null)
                File.WriteAllBytes(_path, _content);
            else if (_madeFolder == null)
                File.Delete(_path);
            else if (Directory.Exists(_madeFolder))
                Directory.Delete(_madeFolder, true);
        }
    }
}
