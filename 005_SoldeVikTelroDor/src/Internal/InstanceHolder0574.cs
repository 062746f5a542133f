using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The maximum of a geodatabase range domain.
/// </summary>
internal static class InstanceHolder0574
{
    public static object epnd(RangeDomain domain) => domain.GetMaxValue();
}
