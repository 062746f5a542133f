/*
 * Gallery entry built from IdentityItem's caption, description, category and icon; clicking runs
 * it.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.Identity;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class IdentityGalleryItem : BaseGalleryItem<IdentityItem>
{
    public IdentityGalleryItem() { }
}
