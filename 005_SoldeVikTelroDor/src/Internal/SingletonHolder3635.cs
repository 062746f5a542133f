using System.Globalization;
using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Looks a resource string up in the given manager.
/// </summary>
internal static class SingletonHolder3635
{
    public static string GetString(ResourceManager manager, string name, CultureInfo culture) => manager.GetString(name, culture);
}
