using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldDescriptionViewModel : FieldPropertyViewModel<string>
    {
        public FieldDescriptionViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Description)
        {
            getValue = () => field.GetManagedVendorInfo().GetDescription();
            setValue = (value) => field.GetManagedVendorInfo().SetDescription(value);
        }
    }
}
