/*
 * Gallery entry built from GridFromPointsItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.CreateGridFromPoints;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class GridFromPointsGalleryItem : BaseGalleryItem<GridFromPointsItem>
{
    public GridFromPointsGalleryItem() { }
}
