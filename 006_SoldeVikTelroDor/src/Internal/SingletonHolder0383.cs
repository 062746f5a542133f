using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0383
    {

        public static bool HasName(XElement element, string name) => element.Name.LocalName == name;
    }
}
