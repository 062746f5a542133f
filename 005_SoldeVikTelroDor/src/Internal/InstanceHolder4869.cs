using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The number of projection transformations in a list.
/// </summary>
internal static class InstanceHolder4869
{
    public static int duhq(List<ProjectionTransformation> transformations) => transformations.Count;
}
