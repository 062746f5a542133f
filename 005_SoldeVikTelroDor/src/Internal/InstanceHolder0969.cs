namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands a tool's parameters to its view model.
/// </summary>
internal static class InstanceHolder0969
{
    public static IParameterCollection GetParameters(IToolDefinition tool) => tool.Parameters;
}
