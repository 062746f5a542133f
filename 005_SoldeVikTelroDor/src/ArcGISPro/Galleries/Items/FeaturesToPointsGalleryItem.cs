/*
 * Gallery entry built from Features2PointsItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.Features2Points;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class FeaturesToPointsGalleryItem : BaseGalleryItem<Features2PointsItem>
{
    public FeaturesToPointsGalleryItem() { }
}
