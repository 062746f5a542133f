using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a geodatabase domain.
/// </summary>
internal static class FieldSubtypeReader
{
    public static string eddi(Domain domain) => domain.GetName();
}
