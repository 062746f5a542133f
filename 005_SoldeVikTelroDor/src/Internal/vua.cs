namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Validates the path of an output dataset parameter.
/// </summary>
internal static class vua
{
    public static IMessageLog droc(IParameter dataset) => ParameterValidator.ResolveDatastorePath(dataset.ValueAsText);
}
