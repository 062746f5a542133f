using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The steps of a composite geographic transformation.
/// </summary>
internal static class InstanceHolder47610
{
    public static IReadOnlyList<GeographicTransformation> dugw(CompositeGeographicTransformation transformation) => transformation.Transformations;
}
