/*
 * Gallery entry built from Export2KmlItem's caption, description, category and icon; clicking runs
 * that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ExportDataToKml;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class Export2KmlGalleryItem : BaseGalleryItem<Export2KmlItem>
{
    public Export2KmlGalleryItem() { }
}
