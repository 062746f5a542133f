/*
 * Edits the HasM flag of a field's geometry definition; both delegates dereference GeometryDef, so
 * it must not be null.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldHasMViewModel : FieldPropertyViewModel<bool>
    {
        public FieldHasMViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.HasM)
        {
            getValue = () => field.GeometryDef.HasM;
            setValue = (value) => field.GeometryDef.HasM = value;
        }
    }
}
