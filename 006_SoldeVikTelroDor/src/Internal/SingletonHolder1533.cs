using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1533
    {
        public static bool vfe(ref List<XElement>.Enumerator enumerator) => enumerator.MoveNext();
    }
}
