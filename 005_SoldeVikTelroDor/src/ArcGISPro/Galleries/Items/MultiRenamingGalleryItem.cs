/*
 * Gallery entry built from MultiRenamingItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.MultiRenaming;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class MultiRenamingGalleryItem : BaseGalleryItem<MultiRenamingItem>
{
    public MultiRenamingGalleryItem() { }
}
