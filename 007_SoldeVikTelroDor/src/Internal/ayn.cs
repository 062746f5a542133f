using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class ayn
{
    public static int? gws(XElement element, string name) => element.IntValueOrNull(name);
}
