/*
 * Edits the descriptor's IsNullable flag as a bool under FieldPropertyType.Nullable through the
 * getValue and setValue delegates.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldIsNullableViewModel : FieldPropertyViewModel<bool>
    {
        public FieldIsNullableViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Nullable)
        {
            getValue = () => field.IsNullable;
            setValue = (value) => field.IsNullable = value;
        }
    }
}
