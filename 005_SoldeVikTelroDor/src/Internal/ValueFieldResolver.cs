using System.Collections.Generic;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds the layer's fields of a GPX feature type's attributes.
/// </summary>
internal static class ValueFieldResolver
{
    public static int[] Resolve(DataSource source, GpxFeatureType featureType, GpxFlags flags, IReadOnlyDictionary<GPXAttributeTypes, string> attributeFields) => GpxAttributeMapper.MapAttributeIndexes(source, featureType, flags, attributeFields);
}
