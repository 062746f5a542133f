using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class ElementsReader
{
    public static IEnumerable<XElement> gnk(XElement element, string name) => element.ElementsNamed(name);
}
