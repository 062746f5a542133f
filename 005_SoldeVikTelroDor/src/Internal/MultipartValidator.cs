using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a line or area has no geometry to export.
/// </summary>
internal static class MultipartValidator
{
    public static bool IsInvalid(Multipart shape) => shape == null || shape.IsEmpty;
}
