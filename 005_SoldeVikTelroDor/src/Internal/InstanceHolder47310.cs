using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A datum transformation applied in one direction.
/// </summary>
internal static class InstanceHolder47310
{
    public static DatumTransforms.DirectedTransform dugq(DatumTransformation transformation, esriTransformDirection direction) => new DatumTransforms.DirectedTransform(transformation, direction);
}
