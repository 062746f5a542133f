/*
 * Gallery entry built from NearItem's caption, description, category and icon; clicking runs it.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.Near;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class NearGalleryItem : BaseGalleryItem<NearItem>
{
    public NearGalleryItem() { }
}
