/*
 * Ribbon button that runs ImportEditsFromExcelItem on click, with label, tooltip and enabled state
 * taken from that item.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.EditInExcel;
using UIM = SoldeVik.TelroDor.UI.Tools.EditInExcel.ImportEditsFromExcelItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class InsertFromExcelButton : ItemButton<ImportEditsFromExcelItem>
{
    public InsertFromExcelButton() { }
}
