using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The datum transformations the active map sets between two spatial references.
/// </summary>
internal static class InstanceHolder46411
{
    public static List<DatumTransforms.DirectedTransform> dufy(SpatialReference source, SpatialReference target) => DatumTransforms.GetMapTransforms(source, target);
}
