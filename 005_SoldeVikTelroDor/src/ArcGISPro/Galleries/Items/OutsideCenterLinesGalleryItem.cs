/*
 * Gallery entry built from OutsideCenterLinesItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.OutsideCenterLines;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class OutsideCenterLinesGalleryItem : BaseGalleryItem<OutsideCenterLinesItem>
{
    public OutsideCenterLinesGalleryItem() { }
}
