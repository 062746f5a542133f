using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class ayp
{
    public static bool gww(XElement element, string name) => element.IsTrueValue(name);
}
