using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldIsEditableViewModel : FieldPropertyViewModel<bool>
    {
        public FieldIsEditableViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Editable)
        {
            getValue = () => field.GetIsEditable();
            setValue = (value) => field.SetIsEditable(value);

            IsEnabled = false;
            RaiseNotify(true);
        }
    }
}
