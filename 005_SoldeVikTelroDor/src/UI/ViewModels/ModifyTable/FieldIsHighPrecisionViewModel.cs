/*
 * Edits the descriptor's IsHighPrecision flag as a bool under FieldPropertyType.HighPrecision,
 * reading and writing it through the getValue and setValue delegates.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldIsHighPrecisionViewModel : FieldPropertyViewModel<bool>
    {
        public FieldIsHighPrecisionViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.HighPrecision)
        {
            getValue = () => field.IsHighPrecision;
            setValue = (value) => field.IsHighPrecision = value;
        }
    }
}
