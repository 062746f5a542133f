/*
 * Shows the descriptor's IsEditable flag, then sets the view model's own inherited IsEditable to
 * false, which is separate from field.IsEditable, and raises a change for Value.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldIsEditableViewModel : FieldPropertyViewModel<bool>
    {
        public FieldIsEditableViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Editable)
        {
            getValue = () => field.IsEditable;
            setValue = (value) => field.IsEditable = value;

            IsEditable = false;
            OnPropertyChanged(nameof(Value));
        }
    }
}
