/*
 * Binds ShapesToCentroidsTool to the generic ToolItem base, which supplies all behaviour, because
 * the constructor is empty.
 */
using SoldeVik.TelroDor.Tools.ShapesToCentroids;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.ShapesToCentroids
{
    public class ShapesToCentroidsItem : ToolItem<ShapesToCentroidsTool>
    {
        public ShapesToCentroidsItem()
        {
        }
    }
}
