using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether an element has that name.
/// </summary>
internal static class XmlAttributePresence
{
    public static bool HasName(XElement element, string name) => element.ElementNameEquals(name);

    public static bool fhos(XElement element, string name) => element.ElementNameEquals(name);
}
