/*
 * Edits the descriptor's Name as a string under FieldPropertyType.Name, reading and writing
 * field.Name through the delegates.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldNameViewModel : FieldPropertyViewModel<string>
    {
        public FieldNameViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Name)
        {
            getValue = () => field.Name;
            setValue = (value) => field.Name = value;
        }
    }
}
