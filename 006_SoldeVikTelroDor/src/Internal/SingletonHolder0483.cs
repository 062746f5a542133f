using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0483
    {
        public static XElement uxb(KmlObject item) => item.WriteXml();

        public static XElement ToElement(KmlObject item) => item.WriteXml();
    }
}
