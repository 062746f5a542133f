using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class AttributeReader
{
    public static string gik(XElement element, string name) => element.StringValueOrEmpty(name);

    public static string ReadValue(XElement element, string name) => element.StringValueOrEmpty(name);
}
