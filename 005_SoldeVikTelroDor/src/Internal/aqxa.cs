using System;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the date of an element's child of that name.
/// </summary>
internal static class aqxa
{
    public static DateTime? fhts(XElement element, string name) => element.GetNullableDateTime(name);
}
