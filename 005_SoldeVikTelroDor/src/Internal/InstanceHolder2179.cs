using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.FindDuplicates;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The id field setting of the tool.
/// </summary>
internal static class InstanceHolder2179
{
    public static IdField GetIdField(FindDuplicatesTool tool) => tool.IdField;
}
