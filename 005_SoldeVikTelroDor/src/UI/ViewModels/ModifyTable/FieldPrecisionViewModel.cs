using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldPrecisionViewModel : FieldPropertyViewModel<int>
    {
        public FieldPrecisionViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Precision)
        {
            getValue = () => field.GetPrecision();
            setValue = (value) => field.SetPrecision(value);
        }
    }
}
