/*
 * Binds IntersectionPointsTool to the generic ToolItem base and adds no members of its own.
 */
using SoldeVik.TelroDor.Tools.IntersectionPoints;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.IntersectionPoints
{
    public class IntersectionPointsItem : ToolItem<IntersectionPointsTool>
    {
    }
}
