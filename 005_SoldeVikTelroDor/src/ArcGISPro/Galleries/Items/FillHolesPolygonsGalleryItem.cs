/*
 * Gallery entry built from FillHolesItem's caption, description, category and icon; clicking runs
 * that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.FillHoles;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class FillHolesPolygonsGalleryItem : BaseGalleryItem<FillHolesItem>
{
    public FillHolesPolygonsGalleryItem() { }
}
