/*
 * Presents the descriptor's IsRequired flag as a bool, with the view model's inherited IsEditable
 * set to false after the delegates are assigned.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldIsRequiredViewModel : FieldPropertyViewModel<bool>
    {
        public FieldIsRequiredViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Required)
        {
            getValue = () => field.IsRequired;
            setValue = (value) => field.IsRequired = value;

            IsEditable = false;
        }
    }
}
