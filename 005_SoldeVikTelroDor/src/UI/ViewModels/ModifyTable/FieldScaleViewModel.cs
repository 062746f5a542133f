/*
 * Exposes the descriptor's Scale as an integer Value, reading and writing it directly on the
 * descriptor.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldScaleViewModel : FieldPropertyViewModel<int>
    {
        public FieldScaleViewModel(FieldDescriptorEx field) : base(field, FieldPropertyType.Scale)
        {
            this.getValue = () => _field.Scale;
            this.setValue = (value) => _field.Scale = value;
        }
    }
}
