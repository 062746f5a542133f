/*
 * Exposes DispersePointsTool through the generic tool command item, adding no members.
 */
using SoldeVik.TelroDor.Tools.DispersePoints;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.DispersePoints
{
    public sealed class DispersePointsItem : ToolItem<DispersePointsTool> { }
}
