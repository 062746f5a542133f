/*
 * Gallery entry built from WeightedThiessenPolygonsItem's caption, description, category and icon;
 * clicking runs that command when selected.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.BuildWeightedThiessenPolygons;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class WeightedThiessenPolygonsGalleryItem : BaseGalleryItem<WeightedThiessenPolygonsItem>
{
    public WeightedThiessenPolygonsGalleryItem() { }
}
