/*
 * Gallery entry built from GridToContoursItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ConvertGridToContours;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class GridToContoursGalleryItem : BaseGalleryItem<GridToContoursItem>
{
    public GridToContoursGalleryItem() { }
}
