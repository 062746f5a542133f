using SoldeVik.TelroDor.Tools.FindDuplicates;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The find duplicates tool's saved choice of the records written.
/// </summary>
internal static class InstanceHolder2139
{
    public static OutputRecordsOption GetSettings(FindDuplicatesTool tool) => tool.OutputRecordsOption;
}
