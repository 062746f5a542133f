namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the name a tool is registered under.
/// </summary>
internal static class HelpTextProvider
{
    public static string GetName(ToolCatalog.ITool tool) => tool.Name;
}
