/*
 * Gallery entry built from ExportCoordinatesItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ExportCoordinates;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class ExportCoordinatesGalleryItem : BaseGalleryItem<ExportCoordinatesItem>
{
    public ExportCoordinatesGalleryItem() { }
}
