using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1893
    {
        public static int vhy(List<XElement> list) => list.Count;
    }
}
