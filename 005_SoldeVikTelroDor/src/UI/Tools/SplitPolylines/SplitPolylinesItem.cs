/*
 * Binds the command tool item base to the SplitPolylinesTool type and adds no members of its own.
 */
using SoldeVik.TelroDor.Tools.SplitPolylines;

namespace SoldeVik.TelroDor.UI.Tools.SplitPolylines
{
    public class SplitPolylinesItem : SoldeVik.TelroDor.UI.Common.Commands.ToolItem<SplitPolylinesTool>
    {
    }
}
