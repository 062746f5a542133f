using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder052
{
    public static XElement fixn(ref List<XElement>.Enumerator enumerator) => enumerator.Current;
}
