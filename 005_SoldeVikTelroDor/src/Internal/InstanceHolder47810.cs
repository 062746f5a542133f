using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The steps of a composite horizontal and vertical datum transformation.
/// </summary>
internal static class InstanceHolder47810
{
    public static IReadOnlyList<HVDatumTransformation> duha(CompositeHVDatumTransformation transformation) => transformation.Transformations;
}
