/*
 * Selects another field's view model as the source, keeping the view model locally but storing
 * only its name on the descriptor; null clears the name.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldSourceViewModel : FieldPropertyViewModel<FieldDescriptorViewModel>
    {
        private FieldDescriptorViewModel _sourceField;

        public FieldSourceViewModel(FieldDescriptorEx field) : base(field, FieldPropertyType.SourceField)
        {
            this.getValue = () => _sourceField;
            this.setValue = (value) =>
            {
                _sourceField = value;
                _field.SourceFieldName = value?.NameProperty.Value;
            };
        }
    }
}
