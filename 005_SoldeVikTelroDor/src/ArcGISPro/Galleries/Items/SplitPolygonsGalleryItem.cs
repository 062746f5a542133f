/*
 * Gallery entry built from SplitPolygonsItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.SplitPolygons;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class SplitPolygonsGalleryItem : BaseGalleryItem<SplitPolygonsItem>
{
    public SplitPolygonsGalleryItem() { }
}
