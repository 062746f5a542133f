using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class ayo
{
    public static double? gwu(XElement element, string name) => element.DoubleValueOrNull(name);
}
