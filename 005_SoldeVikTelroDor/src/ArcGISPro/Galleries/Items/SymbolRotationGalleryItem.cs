/*
 * Gallery entry built from SymbolRotationItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.SymbolRotation;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class SymbolRotationGalleryItem : BaseGalleryItem<SymbolRotationItem>
{
    public SymbolRotationGalleryItem() { }
}
