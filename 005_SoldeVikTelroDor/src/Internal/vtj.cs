namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Why a data source failed to open.
/// </summary>
internal static class vtj
{
    public static UpdateMode drmu(FailedDataSource source) => source.Error;
}
