using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder027
{
    public static bool? fivp(XElement element, string name) => element.GetBool(name);
}
