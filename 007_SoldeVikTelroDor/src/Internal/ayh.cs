using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class ayh
{
    public static XElement gwg(IGpxSerializable item, XNamespace ns) => item.ToXml(ns);
}
