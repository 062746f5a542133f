using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2846
{
    public static IEnumerable<XElement> cyga(XContainer container) => container.Elements();
}
