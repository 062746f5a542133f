namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A tool's parameters.
/// </summary>
internal static class ToolContextResolver
{
    public static IParameterCollection GetParameters(SoldeVik.TelroDor.Tools.ToolBase tool) => tool.Parameters;
}
