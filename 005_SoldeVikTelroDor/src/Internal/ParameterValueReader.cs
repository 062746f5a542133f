using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of the tool a parameter belongs to, under which its statistics are kept.
/// </summary>
internal static class ParameterValueReader
{
    public static string Read(IParameter parameter) => (parameter as IToolParameter)?.ToolName;
}
