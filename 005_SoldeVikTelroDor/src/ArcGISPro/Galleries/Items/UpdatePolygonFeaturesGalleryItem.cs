/*
 * Gallery entry built from UpdatePolygonFeaturesItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.UpdatePolygonFeatures;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class UpdatePolygonFeaturesGalleryItem : BaseGalleryItem<UpdatePolygonFeaturesItem>
{
    public UpdatePolygonFeaturesGalleryItem() { }
}
