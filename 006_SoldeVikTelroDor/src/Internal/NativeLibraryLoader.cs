using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NativeLibraryLoader : LibraryBase, IDisposable
    {
        private const int OwnerRead = 256;
        private const int OwnerWrite = 128;
        private const int OwnerExecute = 64;
        private const int GroupRead = 32;
        private const int GroupWrite = 16;
        private const int GroupExecute = 8;
        private const int OthersRead = 4;
        private const int OthersWrite = 2;
        private const int OthersExecute = 1;
        private const int RtldNow = 2;
        private const int RtldDeepBind = 8;

        private string libraryPath;
        private nint handle;
        private HandleFactory factory;

        [DllImport("libc", EntryPoint = "chmod", SetLastError = true)]
        internal static extern int Chmod(string path, int mode);

        [DllImport("libdl.so.2", EntryPoint = "dlopen")]
        internal static extern nint DlOpen(string fileName, int flags);

        [DllImport("libdl.so.2", EntryPoint = "dlsym")]
        internal static extern nint DlSym(nint libraryHandle, string symbol);

        [DllImport("libdl.so.2", EntryPoint = "dlclose")]
        internal static extern int DlClose(nint libraryHandle);

        [DllImport("libdl.so.2", EntryPoint = "dlerror")]
        internal static extern nint DlError();

        public NativeLibraryLoader(string path)
        {
            libraryPath = path;
            SingletonHolder3192.sny(path, OwnerRead | OwnerWrite | OwnerExecute);
            handle = SingletonHolder3202.soa(path, RtldNow);

            if (SingletonHolder3212.soc(handle, IntPtr.Zero))
            {
                nint errorPointer = SingletonHolder3222.soe();
                string error = SingletonHolder3232.sog(errorPointer);
                throw SingletonHolder3242.soi(QuoteWrapper.nmj(StringDecoder.Decode("", 60539), error, StringDecoder.Decode("", 61022)));
            }

            SingletonHolder3252.sok(path);

            nint symbol = SingletonHolder3262.som(handle, StringDecoder.Decode("", 59317));
            if (SingletonHolder3212.soc(symbol, IntPtr.Zero))
            {
                throw SingletonHolder3242.soi(StringDecoder.Decode("", 60254));
            }

            factory = (HandleFactory)SingletonHolder3272.soo(symbol, TypeHandleResolver.Resolve(typeof(HandleFactory).TypeHandle));
        }

        public IConnection Instance
        {
            get { return DelegateBridge.MarshalToDelegate<IConnection>(SingletonHolder3282.soq(factory)); }
        }

        public void Dispose()
        {
            SingletonHolder3292.sos(handle);
        }

        private delegate nint HandleFactory();
    }
}

#pragma warning restore 1591
