namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder26612
{
    public static string GetObjectIdFieldName(FeatureSource source) => source.GetOidFieldName();
}
