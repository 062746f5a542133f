using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The split policy of a geodatabase domain.
/// </summary>
internal static class InstanceHolder1623
{
    public static SplitPolicy epcj(Domain domain) => domain.GetSplitPolicy();
}
