using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an altitude's unit.
/// </summary>
internal static class InstanceHolder4432
{
    public static Unit eeom(AltitudeOptions options) => options.AltitudeUnit;
}
