/*
 * Gallery entry built from Polylines2PolygonsItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.Polylines2Polygons;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class Polylines2PolygonsGalleryItem : BaseGalleryItem<Polylines2PolygonsItem>
{
    public Polylines2PolygonsGalleryItem() { }
}
