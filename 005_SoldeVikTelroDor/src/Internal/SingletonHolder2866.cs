using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2866
{
    public static XElement cyge(IEnumerator<XElement> enumerator) => enumerator.Current;
}
