using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds the layer's fields of a GPX feature type's extension attributes.
/// </summary>
internal static class ExtensionFieldResolver
{
    public static int[] Resolve(DataSource source, GpxFeatureType featureType) => GpxAttributeMapper.MapFeatureAttributeIndexes(source, featureType);
}
