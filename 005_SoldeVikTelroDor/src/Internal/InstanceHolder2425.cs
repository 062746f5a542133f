using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.LayerProperties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The time settings a copied wrapper holds (none for none).
/// </summary>
internal static class InstanceHolder2425
{
    public static TimeParameters exno(TimeWrapper time) => time?.Unwrap();
}
