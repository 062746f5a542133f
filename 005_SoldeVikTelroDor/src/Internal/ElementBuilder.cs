using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes a link as an element.
/// </summary>
internal static class ElementBuilder
{
    public static XElement fiiw(Link2 link, XNamespace ns) => link.ToXml(ns);
}
