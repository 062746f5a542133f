/*
 * Gallery entry built from Points2PolylinesItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.Points2Polylines;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class Points2PolylinesGalleryItem : BaseGalleryItem<Points2PolylinesItem>
{
    public Points2PolylinesGalleryItem() { }
}
