using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.SortFeatures;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The id field setting of the tool.
/// </summary>
internal static class InstanceHolder3118
{
    public static IdField GetToolValue(SortFeaturesTool tool) => tool.IdField;
}
