namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the options that Shapes to Centroids fills for its centroid operation.
/// </summary>
internal static class ExecutionResultFactory2
{
    public static CentroidOptions Create() => new CentroidOptions();
}
