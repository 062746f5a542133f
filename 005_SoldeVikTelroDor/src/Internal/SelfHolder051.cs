using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder051
{
    public static List<XElement>.Enumerator fixl(List<XElement> elements) => elements.GetEnumerator();
}
