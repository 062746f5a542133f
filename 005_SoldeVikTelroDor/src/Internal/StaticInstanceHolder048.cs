using System.Globalization;
using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Looks a resource object up in the given manager.
/// </summary>
internal static class StaticInstanceHolder048
{
    public static object GetObject(ResourceManager manager, string name, CultureInfo culture) => manager.GetObject(name, culture);
}
