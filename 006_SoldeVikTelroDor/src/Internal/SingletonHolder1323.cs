using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1323
    {
        public static XElement vdo(Geometry2 geometry) => geometry.WriteKml();
    }
}
