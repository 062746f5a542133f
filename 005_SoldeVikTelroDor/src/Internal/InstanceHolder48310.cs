using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Looks a projection transformation up by its datum transformation's name.
/// </summary>
internal static class InstanceHolder48310
{
    public static bool duhk(Dictionary<string, ProjectionTransformation> transformations, string name, ref ProjectionTransformation transformation) => transformations.TryGetValue(name, out transformation);
}
