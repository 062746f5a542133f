namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The validation result of one named item.
/// </summary>
internal static class vtk
{
    public static IMessageLog drmw(KeyedValidationResults<string> results, string name) => results[name];
}
