using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1593
    {
        public static IEnumerable<XElement> vfq(XElement element, string name) => element.Elements().Where(e => e.Name.LocalName == name);
    }
}
