namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The key a tool's statistics and parameters are kept under: the tool's name.
/// </summary>
internal static class StatisticsKeyResolver
{
    public static string GetKey(INamed tool) => tool.Name;

    public static string GetToolName(INamed tool) => tool.Name;

    public static string Resolve(INamed tool) => tool.Name;

    public static string drdc(INamed tool) => tool.Name;
}
