/*
 * Gallery entry built from ModifyTableItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ModifyTable;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class ModifyTableGalleryItem : BaseGalleryItem<ModifyTableItem>
{
    public ModifyTableGalleryItem() { }
}
