using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The degree, the default angular unit.
/// </summary>
internal static class SelfHolder4162
{
    public static AngularUnit GetDegrees() => AngularUnit.Degrees;
}
