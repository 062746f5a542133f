using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1273
    {
        public static string vde(XElement element, string name) => element.GetString(name);
    }
}
