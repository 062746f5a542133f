using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0423
    {
        public static KmlFeature uwp(XElement element, KmlFeature parent) => KmlFeature.FromXml(element, parent);

        public static KmlFeature ReadFeature(XElement element, KmlFeature parent) => KmlFeature.FromXml(element, parent);
    }
}
