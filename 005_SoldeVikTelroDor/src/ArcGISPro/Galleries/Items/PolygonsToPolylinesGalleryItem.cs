/*
 * Gallery entry built from Polygons2PolylinesItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.Polygons2Polylines;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class PolygonsToPolylinesGalleryItem : BaseGalleryItem<Polygons2PolylinesItem>
{
    public PolygonsToPolylinesGalleryItem() { }
}
