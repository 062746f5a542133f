using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// How a licence record is saved into the store (SaveOptions numbers them alike).
    /// </summary>
    [Flags]
    internal enum LookupFlags
    {
        None = 0,
        Refresh = 1
    }
}
