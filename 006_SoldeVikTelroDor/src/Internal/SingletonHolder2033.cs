using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2033
    {
        public static string vja(XElement element) => element.BaseUri;
    }
}
