using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2003
    {
        public static void viu(ContainerNode node, XElement element) => node.ReadFeatureXml(element);
    }
}
