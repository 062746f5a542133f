/*
 * Edits the HasZ flag of a field's geometry definition; both delegates dereference GeometryDef, so
 * it must not be null.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldHasZViewModel : FieldPropertyViewModel<bool>
    {
        public FieldHasZViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.HasZ)
        {
            getValue = () => field.GeometryDef.HasZ;
            setValue = (value) => field.GeometryDef.HasZ = value;
        }
    }
}
