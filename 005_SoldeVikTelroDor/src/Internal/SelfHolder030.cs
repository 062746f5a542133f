using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder030
{
    public static string fivv(XElement element, string name) => XmlExtensions2.GetString(element, name);
}
