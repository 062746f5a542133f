namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a layer has a field of that name.
/// </summary>
internal static class FieldExistenceCheck
{
    public static bool HasField(FeatureSource source, string name) => source.FindField(name) >= 0;
}
