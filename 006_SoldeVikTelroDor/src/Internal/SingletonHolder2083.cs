using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2083
    {
        public static XElement vjk(ContainerNode node) => node.WriteFeatureXml();
    }
}
