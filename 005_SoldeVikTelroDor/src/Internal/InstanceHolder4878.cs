using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The projection transformation at an index of a list.
/// </summary>
internal static class InstanceHolder4878
{
    public static ProjectionTransformation duhs(List<ProjectionTransformation> transformations, int index) => transformations[index];
}
