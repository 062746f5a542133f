/*
 * Exposes CreateFishnetTool as a tool item, with every behaviour inherited from the generic
 * ToolItem base.
 */
using SoldeVik.TelroDor.Tools.CreateFishnet;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.CreateFishnet;

public class CreateFishnetItem : ToolItem<CreateFishnetTool>
{
}
