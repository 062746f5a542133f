using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an element's child elements of that name.
/// </summary>
internal static class ElementSelector
{
    public static IEnumerable<XElement> SelectElements(XElement element, string name) => element.AllElements(name);

    public static IEnumerable<XElement> fhsw(XElement element, string name) => element.AllElements(name);
}
