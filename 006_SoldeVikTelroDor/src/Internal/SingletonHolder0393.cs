using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0393
    {
        public static void uwj(KmlObject item, XElement element) => item.ReadXml(element);

        public static void ReadElement(KmlObject item, XElement element) => item.ReadXml(element);
    }
}
