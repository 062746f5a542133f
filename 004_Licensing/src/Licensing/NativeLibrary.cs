/*
 * Holds state for loading a native library on Linux through dlopen from libdl.so.2: a library
 * path, the loaded handle, a delegate, and a set of bit-valued flag constants.
 */
using System;
using System.Runtime.InteropServices;

namespace Licensing
{
    internal sealed partial class NativeLibrary : IDisposable, ae
    {
        private delegate IntPtr DlopenDelegate();

        /// <summary>
        /// Flag1 through Flag256 are distinct powers of two, so any subset can be ORed together
        /// without overlap.
        /// </summary>
        private const int Flag256 = 256;

        private const int Flag128 = 128;

        private const int Flag64 = 64;

        private const int Flag32 = 32;

        private const int Flag16 = 16;

        private const int Flag8 = 8;

        private const int Flag4 = 4;

        private const int Flag2 = 2;

        private const int Flag1 = 1;

        /// <summary>
        /// These equal the RTLD_NOW and RTLD_DEEPBIND values glibc defines for dlopen, and they
        /// combine with bitwise OR in the flags argument.
        /// </summary>
        private const int DlopenNow = 2;

        private const int DlopenDeepBind = 8;

        [DllImport("libdl.so.2", EntryPoint = "dlopen")]
        private static extern IntPtr Dlopen(string fileName, int flags);

        private string libraryPath;

        private IntPtr handle;

        private DlopenDelegate dlopenFunc;
    }
}
