/*
 * Releases the state of the loaded library.
 */
using System;

namespace Licensing
{
    internal sealed partial class NativeLibrary
    {
        public void Dispose()
        {
            this.handle = IntPtr.Zero;
            this.dlopenFunc = null;
        }
    }
}
