using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The projection transformations from one spatial reference to another.
/// </summary>
internal static class InstanceHolder47910
{
    public static List<ProjectionTransformation> duhc(SpatialReference source, SpatialReference target, Envelope extentOfInterest, int numResults, bool includeVertical) =>
        ProjectionTransformation.FindTransformations(source, target, extentOfInterest, numResults, includeVertical);
}
