/*
 * Gallery entry built from Points2PolygonsItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.Points2Polygons;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class Points2PolygonsGalleryItem : BaseGalleryItem<Points2PolygonsItem>
{
    public Points2PolygonsGalleryItem() { }
}
