/*
 * Exposes a field's Alias as an editable string, with the getValue and setValue delegates reading
 * and writing FieldDescriptorEx.Alias, and adds a separate IsVisible flag.
 */
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldAliasViewModel : FieldPropertyViewModel<string>
    {
        public FieldAliasViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.Alias)
        {
            getValue = () => field.Alias;
            setValue = (value) => field.Alias = value;
        }

        /// <summary>
        /// Defaults to true until a caller sets IsVisible.
        /// </summary>
        private bool _isVisible = true;

        public bool IsVisible
        {
            get => _isVisible;
            set => this.SetProperty(ref _isVisible, value);
        }
    }
}
