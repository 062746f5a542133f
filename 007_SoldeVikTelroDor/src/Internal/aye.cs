using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class aye
{
    public static List<XElement> gwa() => new List<XElement>();
}
