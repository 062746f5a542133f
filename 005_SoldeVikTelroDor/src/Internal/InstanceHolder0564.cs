using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The minimum of a geodatabase range domain.
/// </summary>
internal static class InstanceHolder0564
{
    public static object epnb(RangeDomain domain) => domain.GetMinValue();
}
