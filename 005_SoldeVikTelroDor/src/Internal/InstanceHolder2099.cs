using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.FeaturesToPoints;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The id field setting of the tool.
/// </summary>
internal static class InstanceHolder2099
{
    public static IdField GetIdField(FeaturesToPointsUiTool tool) => tool.IdField;
}
