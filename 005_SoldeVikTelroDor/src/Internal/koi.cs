namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The workspace path an output dataset parameter points to.
/// </summary>
internal static class koi
{
    public static string cvgm(IDatasetSource target) => target.SourcePath;
}
