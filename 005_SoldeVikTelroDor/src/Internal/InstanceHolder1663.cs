using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The merge policy of a geodatabase domain.
/// </summary>
internal static class InstanceHolder1663
{
    public static MergePolicy epcr(Domain domain) => domain.GetMergePolicy();
}
