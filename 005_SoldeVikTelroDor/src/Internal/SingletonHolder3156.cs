using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an element's text.
/// </summary>
internal static class SingletonHolder3156
{
    public static string cyik(XElement element) => element.Value;
}
