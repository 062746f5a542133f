/*
 * Gallery entry built from IntersectionPointsItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.IntersectionPoints;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class IntersectionPointsGalleryItem : BaseGalleryItem<IntersectionPointsItem>
{
    public IntersectionPointsGalleryItem() { }
}
