using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2323
    {
        public static void vlg(DocumentContainer document, XElement element) => document.ReadContainerXml(element);
    }
}
