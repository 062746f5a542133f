using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes an attribute.
/// </summary>
internal static class StringFormatter
{
    public static XAttribute fhoy(string name, object content) => GpxXmlHelpers.CreateAttribute(name, content);
}
