using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether time settings name the field the time is read from.
/// </summary>
internal static class InstanceHolder2435
{
    public static bool exnq(TimeParameters time) => time != null && !string.IsNullOrEmpty(time.StartTimeField);
}
