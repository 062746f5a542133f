using SoldeVik.TelroDor.Tools.FindDuplicates;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The find duplicates tool's saved index field name.
/// </summary>
internal static class InstanceHolder2149
{
    public static string GetSettings(FindDuplicatesTool tool) => tool.IndexField;
}
