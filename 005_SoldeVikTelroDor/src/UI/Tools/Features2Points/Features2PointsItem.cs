/*
 * Binds FeaturesToPointsUiTool to the generic ToolItem wrapper, adding no members.
 */
using SoldeVik.TelroDor.Tools.FeaturesToPoints;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.Features2Points;

public class Features2PointsItem : ToolItem<FeaturesToPointsUiTool>
{
}
