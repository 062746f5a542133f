/*
 * Gallery entry built from ImportEditsFromExcelItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.EditInExcel;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class ImportEditsFromExcelGalleryItem : BaseGalleryItem<ImportEditsFromExcelItem>
{
    public ImportEditsFromExcelGalleryItem() { }
}
