using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The datum transformation a projection transformation goes through.
/// </summary>
internal static class InstanceHolder4898
{
    public static DatumTransformation duhw(ProjectionTransformation transformation) => transformation.Transformation;
}
