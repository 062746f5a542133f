/*
 * Gallery entry built from GridFromContoursItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.CreateGridFromContours;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class GridFromContoursGalleryItem : BaseGalleryItem<GridFromContoursItem>
{
    public GridFromContoursGalleryItem() { }
}
