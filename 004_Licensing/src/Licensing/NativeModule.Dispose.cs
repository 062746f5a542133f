/*
 * Releases the state of the loaded module.
 */
using System;

namespace Licensing
{
    internal sealed partial class NativeModule
    {
        public void Dispose()
        {
            this.handle = IntPtr.Zero;
            this.loadFunc = null;
        }
    }
}
