using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The scale a camera shows the map at.
/// </summary>
internal static class CameraScaleCalculator
{
    public static double faws(Camera camera) => camera.Scale;
}
