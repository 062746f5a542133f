using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SessionEnumerator
{
    public static IEnumerator<ResourceSession> Open(IEnumerable<ResourceSession> items) => items.GetEnumerator();
}
