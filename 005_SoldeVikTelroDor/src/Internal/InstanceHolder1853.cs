using System.Collections;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The comparer of a domain's values.
/// </summary>
internal static class InstanceHolder1853
{
    public static IComparer epex(DomainDefinition domain) => domain.Comparer;
}
