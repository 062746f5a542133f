/*
 * Pairs the filter state with the selection commands for one panel.
 */
namespace SoldeVik.TelroDor.UI.ViewModels;

public class FieldsPanelViewModel : BaseViewModel
{
    public FieldsFilterViewModel FilterVM { get; set; }
    public FieldsSelectionViewModel SelectionVM { get; set; }
}
