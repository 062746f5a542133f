using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1233
    {
        public static void vcw(Geometry2 geometry, XElement element) => geometry.ReadKml(element);
    }
}
