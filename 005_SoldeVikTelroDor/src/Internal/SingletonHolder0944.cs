using System.Collections;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder0944
{
    public static bool cnnb(IEnumerator enumerator) => enumerator.MoveNext();
}
