/*
 * Gallery entry built from SquareOffPolygonsItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.SquareOffPolygons;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class SquareOffPolygonsGalleryItem : BaseGalleryItem<SquareOffPolygonsItem>
{
    public SquareOffPolygonsGalleryItem() { }
}
