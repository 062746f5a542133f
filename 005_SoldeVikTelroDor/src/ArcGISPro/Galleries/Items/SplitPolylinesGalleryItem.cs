/*
 * Gallery entry built from SplitPolylinesItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.SplitPolylines;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class SplitPolylinesGalleryItem : BaseGalleryItem<SplitPolylinesItem>
{
    public SplitPolylinesGalleryItem() { }
}
