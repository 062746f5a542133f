using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.LayerProperties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Time settings wrapped to be copied.
/// </summary>
internal static class InstanceHolder2475
{
    public static TimeWrapper exny(TimeParameters time) => new TimeWrapper(time);
}
