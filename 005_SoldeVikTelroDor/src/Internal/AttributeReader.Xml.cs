using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an element's attribute of that name (the file AttributeReader.cs holds other classes).
/// </summary>
internal static class AttributeReader
{
    public static XAttribute fhpg(XElement element, string name) => element.FirstAttribute(name);
}
