using System;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class DateParser
{
    public static DateTime? goi(XElement element, string name) => element.DateTimeValueOrNull(name);
}
