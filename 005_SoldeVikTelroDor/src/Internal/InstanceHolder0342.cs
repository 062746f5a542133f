using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The description of a geodatabase domain.
/// </summary>
internal static class InstanceHolder0342
{
    public static string edja(Domain domain) => domain.GetDescription();
}
