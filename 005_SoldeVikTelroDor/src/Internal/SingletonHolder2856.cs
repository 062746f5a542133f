using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2856
{
    public static IEnumerator<XElement> cygc(IEnumerable<XElement> elements) => elements.GetEnumerator();
}
