namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The key of a data source in a validation result: its path for a source that failed to open, else its text.
/// </summary>
internal static class InstanceHolder04310
{
    public static string ctas(IDataSource source) => source is FailedDataSource failed ? failed.Identifier : source.ToString();
}
