/*
 * Binds the command tool item base to the SplitPolygonsTool type and adds no members of its own.
 */
using SoldeVik.TelroDor.Tools.SplitPolygons;

namespace SoldeVik.TelroDor.UI.Tools.SplitPolygons
{
    public class SplitPolygonsItem : Common.Commands.ToolItem<SplitPolygonsTool>
    {
    }
}
