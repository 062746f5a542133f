using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1493
    {
        public static List<XElement>.Enumerator vew(List<XElement> list) => list.GetEnumerator();
    }
}
