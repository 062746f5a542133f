using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldIsManagedViewModel : FieldPropertyViewModel<bool>
    {
        public FieldIsManagedViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.IsManaged)
        {
            getValue = () => field.GetManagedVendorInfo().GetIsManaged();
            setValue = (value) => field.GetManagedVendorInfo().SetIsManaged(value);
        }
    }
}
