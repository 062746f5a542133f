/*
 * Edits the descriptor's Length as an int under FieldPropertyType.Length, reading and writing
 * field.Length through the delegates.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldLengthViewModel : FieldPropertyViewModel<int>
    {
        public FieldLengthViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Length)
        {
            getValue = () => field.Length;
            setValue = (value) => field.Length = value;
        }
    }
}
