using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes an element of a namespace with its content.
/// </summary>
internal static class ElementFactory2
{
    public static XElement fhye(XNamespace ns, string name, object content) => GpxXmlHelpers.GetElement(ns, name, content);
}
