namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The progress message while the output dataset is created.
/// </summary>
internal static class CancelTokenProvider
{
    public static string Get() => Properties.Resources.CreatingDatasetStatus;
}
