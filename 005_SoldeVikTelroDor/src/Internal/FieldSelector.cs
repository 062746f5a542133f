using System;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Select a single field from a dropdown list.
    /// Can be constrained by specifying required structures.
    /// <para/>INTERNAL CLASS: DO NOT USE IN USER TOOLS
    /// </summary>
    public sealed class FieldSelector : FieldFilterBase, IFieldParameter, IParameter, IParameterEvents, IDisposable
    {
        private IFieldDefinition selectedField;

        /// <summary>
        /// Select a single field from a dropdown list.
        /// Can be constrained by specifying required structures.
        /// <para/>INTERNAL USE ONLY: DO NOT USE IN USER TOOLS
        /// </summary>
        /// <param name="displayName"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="direction"></param>
        public FieldSelector(string displayName, string name, ParameterType type = ParameterType.Required, ParameterDirection direction = ParameterDirection.Input)
            : base(displayName, name, type, direction)
        {
            HostChanged += FieldSelector_ParameterChanged;
        }

        private async void FieldSelector_ParameterChanged(IParameter parameter)
        {
            try
            {
                if (parameter is IDataSourceCollection2)
                {
                    ValueAsText = string.Empty;
                    return;
                }

                await RefreshAsync();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The currently selected field
        /// </summary>
        public IFieldDefinition SelectedField
        {
            get => selectedField;
            set
            {
                selectedField = value;
                ValueAsText = selectedField?.Name;
                RaisePropertyChanged(PropertyNames2.FieldProperties2.SelectedField);
                RaisePropertyChanged(PropertyNames2.Parameter.DisplayValue);
            }
        }

        protected override void OnFieldsReset()
        {
            SelectedField = null;
        }

        /// <summary>
        /// The name of the currently selected field
        /// </summary>
        public string SelectedFieldName => ValueAsText;

        /// <summary>
        /// Includes only fields of the specified type in the associated UI control's dropdown list.
        /// </summary>
        /// <param name="type"></param>
        protected override void OnFilterAdded(Objects.Data.FieldType type)
        {
            AddFilter(type);
        }

        /// <summary>
        /// Excludes fields of the specified type from the associated UI control's dropdown list.
        /// </summary>
        /// <param name="type"></param>
        protected override void OnFilterRemoved(Objects.Data.FieldType type)
        {
            RemoveFilter(type);
        }
    }
}
