namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder3252
{
    public static void dvia(FeatureSource source) => source.GetTable();
    public static string GetName(FeatureSource source) => source.Name;
}
