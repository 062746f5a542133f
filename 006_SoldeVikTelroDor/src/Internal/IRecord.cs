using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The native licensing engine's store of licence records.
    /// </summary>
    internal interface IRecord
    {
        [StatusCode(0)]
        DateTime GetExpiry(string id);
    }
}
