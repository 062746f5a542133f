using System.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The key of a group of names.
/// </summary>
internal static class vwe
{
    public static string drsk(IGrouping<string, string> group) => group.Key;
}
