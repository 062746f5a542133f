// Stand-in for the native licensing engine, which can't be had here: loading it fails as it does on a machine
// without the library, so every licence check that goes through it refuses.
using System;

namespace LicenseEngine
{
    public static class NativeEngine
    {
        /// <summary>
        /// Loads the engine and hands back its entry points as T.
        /// </summary>
        public static T Load<T>() where T : class =>
            throw new DllNotFoundException("The native licensing engine is not installed.");
    }
}
