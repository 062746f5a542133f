using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the context of a GPX feature type's features (their attributes, with no element read).
/// </summary>
internal static class GpxContextFactory
{
    public static GpxContext Create(GpxFeatureType featureType) => GpxXmlHelpers.ParseFeature(null, featureType);
}
