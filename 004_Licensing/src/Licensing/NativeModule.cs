/*
 * State for a native module: its path, its handle and a delegate that returns a pointer.
 */
using System;

namespace Licensing
{
    internal sealed partial class NativeModule : IDisposable, ae
    {
        private delegate IntPtr LoadDelegate();

        private IntPtr handle;

        private LoadDelegate loadFunc;

        private string modulePath;
    }
}
