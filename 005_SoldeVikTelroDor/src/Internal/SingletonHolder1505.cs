namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name a tool's output page builds its default output path from: the tool's name.
/// </summary>
internal static class SingletonHolder1505
{
    public static string GetOutputName(IToolDefinition tool) => tool.Name;

    public static string GetOutputFilter(IToolDefinition tool) => tool.Name;
}
