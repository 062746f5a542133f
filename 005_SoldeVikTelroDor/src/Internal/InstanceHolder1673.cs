using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The domain merge policy of a host merge policy.
/// </summary>
internal static class InstanceHolder1673
{
    public static DomainMergePolicy epct(MergePolicy policy) => policy.ToDomainMergePolicy();
}
