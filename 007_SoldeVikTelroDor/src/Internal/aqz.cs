using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class aqz
{
    public static XElement ghq(XElement element, string name) => element.ElementNamed(name);
}
