using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Spatial references as choices: their text form (well-known text) with their name.
/// </summary>
internal static class TupleSource
{
    public static IEnumerable<Tuple<string, string>> evdr(IEnumerable<ISpatialReference> spatialReferences) => spatialReferences.Select(s => Tuple.Create(s.Wkt, s.Name));
}
