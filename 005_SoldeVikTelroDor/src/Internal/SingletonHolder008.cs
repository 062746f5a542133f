namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether an intersection points task writes each point once.
/// </summary>
internal static class SingletonHolder008
{
    public static bool GetRemoveDuplicates(FeatureClassTaskOptions options) => options.RemoveDuplicates;
}
