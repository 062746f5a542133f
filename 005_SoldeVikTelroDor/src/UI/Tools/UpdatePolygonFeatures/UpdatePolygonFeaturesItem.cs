/*
 * Ribbon button for the update polygon features tool, all behaviour inherited from ToolItem.
 */
using SoldeVik.TelroDor.Tools.UpdatePolygonFeatures;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.UpdatePolygonFeatures
{
    public class UpdatePolygonFeaturesItem : ToolItem<UpdatePolygonFeaturesTool>
    {
    }
}
