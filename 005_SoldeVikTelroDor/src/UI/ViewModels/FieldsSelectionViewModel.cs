/*
 * Offers select-all, unselect-all and invert commands that hand a per-field predicate to the
 * injected IFieldsSelector, which applies the resulting checked state. Each command is built on
 * first access and cached, and all three are enabled only while IsMultiselect is true.
 */
using System.Windows.Input;
using SoldeVik.TelroDor.UI.Common;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class FieldsSelectionViewModel : BaseViewModel
{
    private readonly IFieldsSelector _fieldSelector;

    private ICommand _selectAllCommand;
    private ICommand _unselectAllCommand;
    private ICommand _invertSelectionCommand;

    public FieldsSelectionViewModel(IFieldsSelector fieldSelector)
    {
        _fieldSelector = fieldSelector;
    }

    public bool IsMultiselect { get; set; }

    public ICommand SelectAllCommand => _selectAllCommand ??= new RelayCommand(_ =>
            _fieldSelector.SetFieldsCheckedState(f => true, true),
        _ => IsMultiselect);

    public ICommand UnselectAllCommand => _unselectAllCommand ??= new RelayCommand(_ =>
            _fieldSelector.SetFieldsCheckedState(f => false, true),
        _ => IsMultiselect);

    /// <summary>
    /// The predicate gives each field's new checked state from its current IsSelected, so checked
    /// fields become unchecked and vice versa.
    /// </summary>
    public ICommand InvertSelectionCommand => _invertSelectionCommand ??= new RelayCommand(_ =>
            _fieldSelector.SetFieldsCheckedState(f => !f.IsSelected, true),
        _ => IsMultiselect);
}
