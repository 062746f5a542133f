using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SessionEnumeratorCurrent
{
    public static ResourceSession Get(IEnumerator<ResourceSession> enumerator) => enumerator.Current;
}
