namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the extensions of a GPX feature's type.
/// </summary>
internal static class ChildNodeSource
{
    public static ExtensionItemBase[] fhqm(GpxFeatureBase feature) => GpxFeatureHelpers.GetFieldsForType(feature.FeatureType);
}
