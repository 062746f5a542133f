/*
 * Exposes EliminateSliversTool as a UI item through the generic ToolItem base, adding no members.
 */
using SoldeVik.TelroDor.Tools.EliminateSlivers;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.EliminateSlivers {
    public class EliminateSliversItem : ToolItem<EliminateSliversTool> {
    }
}
