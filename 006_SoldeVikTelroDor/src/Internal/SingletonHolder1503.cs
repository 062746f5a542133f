using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1503
    {
        public static XElement vey(ref List<XElement>.Enumerator enumerator) => enumerator.Current;
    }
}
