using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// How the native licensing engine's store registers a record (LookupFlags numbers them alike).
    /// </summary>
    [Flags]
    internal enum SaveOptions
    {
        None = 0,
        Refresh = 1
    }
}
