using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an element's first child element of that name.
/// </summary>
internal static class ElementLookup
{
    public static XElement fhoc(XElement element, string name) => element.FirstElement(name);
}
