using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1483
    {
        public static IEnumerable<XElement> veu(XElement element, List<string> names) => element.ChildElementsByName(names);
    }
}
