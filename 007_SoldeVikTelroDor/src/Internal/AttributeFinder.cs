using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class AttributeFinder
{
    public static XAttribute gje(XElement element, string name) => element.AttributeNamed(name);
}
