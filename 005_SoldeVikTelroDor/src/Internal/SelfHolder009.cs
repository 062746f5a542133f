using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder009
{
    public static XElement fiuf(XElement element, string name) => element.FirstElement(name);
}
