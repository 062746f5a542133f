using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class KmlReader
    {
        public static T ReadElement<T>(XElement element, string name) where T : KmlObject, new()
        {
            var child = element.ElementByName(name);
            if (child == null)
                return null;
            var item = new T();
            item.ReadXml(child);
            return item;
        }
    }
}
