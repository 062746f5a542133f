using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder168
{
    public static KmlTimePrimitive fjgl(XElement element) => KmlTimePrimitive.ReadTimePrimitive(element);
}
