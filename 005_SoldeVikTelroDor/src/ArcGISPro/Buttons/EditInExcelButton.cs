/*
 * Ribbon button that runs EditInExcelItem, labelled and enabled from it.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.EditInExcel;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class EditInExcelButton : ItemButton<EditInExcelItem>
{
    public EditInExcelButton() { }
}
