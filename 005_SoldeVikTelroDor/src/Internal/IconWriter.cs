using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class IconWriter
{
    public static XElement firz(KmlObject item) => item.ToXml();
}
