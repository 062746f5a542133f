using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes an element of the GPX namespace.
/// </summary>
internal static class ElementCreator
{
    public static XElement Create(string name) => GpxXmlHelpers.GetElement(name);

    public static XElement fhou(string name) => GpxXmlHelpers.GetElement(name);
}
