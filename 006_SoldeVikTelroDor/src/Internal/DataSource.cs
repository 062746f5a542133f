using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A licence record of the native licensing engine: its fields by number and its operations.
    /// </summary>
    internal interface DataSource
    {
        [StatusCode(0)]
        Guid GetId();

        [StatusCode(1)]
        object GetValue(int id);

        [StatusCode(2)]
        void Save(string name, byte[] data, IntPtr scope);

        [StatusCode(3)]
        byte[] Transform(byte[] data);

        [StatusCode(4)]
        int GetKind(string name);

        [StatusCode(5)]
        int GetFlags();

        [StatusCode(6)]
        object Lookup(string name);
    }
}
