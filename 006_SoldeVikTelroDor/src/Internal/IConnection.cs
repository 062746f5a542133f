using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The native licensing engine's entry points, once it is loaded (its methods in the order of their slots).
    /// </summary>
    internal interface IConnection
    {
        [StatusCode(0)]
        IRecord OpenStore();

        [StatusCode(1)]
        ICipherSession OpenSession();

        [StatusCode(2)]
        void ReleaseHandle(IntPtr handle);

        [StatusCode(3)]
        IntPtr Allocate(int size);

        [StatusCode(4)]
        void Free(IntPtr pointer);

        [StatusCode(5)]
        ConnectionState GetLastState();
    }
}
