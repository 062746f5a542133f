using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder050
{
    public static IEnumerable<XElement> fixj(XElement element, List<string> names) => element.AllElements(names);
}
