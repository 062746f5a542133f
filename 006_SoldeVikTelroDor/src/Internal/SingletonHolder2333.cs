using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2333
    {
        public static XElement vli(DocumentContainer document) => document.WriteContainerXml();
    }
}
