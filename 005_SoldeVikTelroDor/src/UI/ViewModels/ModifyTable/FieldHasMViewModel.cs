using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldHasMViewModel : FieldPropertyViewModel<bool>
    {
        public FieldHasMViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.HasM)
        {
            getValue = () => field.GetGeometryDescriptor().GetHasM();
            setValue = (value) => field.GetGeometryDescriptor().SetHasM(value);
        }
    }
}
