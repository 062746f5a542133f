/*
 * Gallery entry built from Table2ExcelItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.Export2Excel;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class Table2ExcelGalleryItem : BaseGalleryItem<Table2ExcelItem>
{
    public Table2ExcelGalleryItem() { }
}
