/*
 * Gallery entry built from ShapesToCentroidsItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ShapesToCentroids;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class ShapesToCentroidsGalleryItem : BaseGalleryItem<ShapesToCentroidsItem>
{
    public ShapesToCentroidsGalleryItem() { }
}
