using System.Text;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A new string builder for a page's messages.
/// </summary>
internal static class InstanceHolder0698
{
    public static StringBuilder Rent() => new StringBuilder();
}
