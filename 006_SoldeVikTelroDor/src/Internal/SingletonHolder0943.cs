using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0943
    {
        public static XElement vap(XElement element, string name) => element.ElementByName(name);
    }
}
