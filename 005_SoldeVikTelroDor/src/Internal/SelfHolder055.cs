using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder055
{
    public static bool fixt(ref List<XElement>.Enumerator enumerator) => enumerator.MoveNext();
}
