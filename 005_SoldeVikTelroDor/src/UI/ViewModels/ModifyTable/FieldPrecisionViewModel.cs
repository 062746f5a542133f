/*
 * Edits the descriptor's Precision as an int under FieldPropertyType.Precision, reading and
 * writing field.Precision through the delegates.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldPrecisionViewModel : FieldPropertyViewModel<int>
    {
        public FieldPrecisionViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Precision)
        {
            getValue = () => field.Precision;
            setValue = (value) => field.Precision = value;
        }
    }
}
