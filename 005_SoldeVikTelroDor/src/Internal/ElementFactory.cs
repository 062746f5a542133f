using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes an element of a namespace.
/// </summary>
internal static class ElementFactory
{
    public static XElement fhya(XNamespace ns, string name) => GpxXmlHelpers.GetElement(ns, name);
}
