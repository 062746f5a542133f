using System;

namespace SoldeVik.TelroDor.Internal;

internal static class NamedLock
{
    public static bool TryEnter(string name, TimeSpan timeout) => StoreContext.IsFresh(name, timeout);
}
