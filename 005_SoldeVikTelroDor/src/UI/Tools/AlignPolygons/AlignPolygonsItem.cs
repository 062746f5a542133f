/*
 * Exposes AlignPolygonsTool as a UI tool item, adding nothing beyond the base ToolItem
 * constructor.
 */
using SoldeVik.TelroDor.Tools.AlignPolygons;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.AlignPolygons
{
    public class AlignPolygonsItem : ToolItem<AlignPolygonsTool>
    {
        #region Ctor

        public AlignPolygonsItem() : base() { }

        #endregion

    }
}
