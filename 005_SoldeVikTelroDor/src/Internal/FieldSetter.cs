using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a link from an element.
/// </summary>
internal static class FieldSetter
{
    public static void figi(Link2 link, XElement element) => link.FromXml(element);
}
