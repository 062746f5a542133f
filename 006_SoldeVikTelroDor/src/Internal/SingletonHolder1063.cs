using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1063
    {
        public static XName vbo(string name) => XName.Get(name);
    }
}
