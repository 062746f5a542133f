using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class ayq
{
    public static void gwy(IGpxSerializable item, XElement element) => item.FromXml(element);
}
