/*
 * Presents Multipart2SinglepartTool as a command item through ToolItem; the empty constructor adds
 * no behaviour.
 */
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Tools.SplitMultipartShapes;
namespace SoldeVik.TelroDor.UI.Tools.Multipart2Singlepart
{
    public class SplitMultipartShapesItem : ToolItem<Multipart2SinglepartTool>
    {
        public SplitMultipartShapesItem()
        {
        }
    }
}
