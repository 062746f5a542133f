/*
 * Handles a field-name text parameter, with a flag for whether the field is added and a field
 * type. Setting Value or AddField raises a property change under the names held in FieldNames and
 * clears HasBeenValidated. Only AddField also runs Validate at once.
 */
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.UI.ViewModels;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class FieldParameter : ToolParameter2, ITextParameter, IParameter, IParameterEvents, IDisposable
    {
        public FieldParameter(string name, string caption, ParameterType type = ParameterType.Required, ParameterDirection direction = ParameterDirection.Input)
            : base(name, caption, type, direction)
        {
        }
        public string Value
        {
            get => this.ValueAsText;
            set
            {
                this.ValueAsText = value;
                this.OnPropertyChanged(FieldNames.Value);
                // Value only marks the parameter unvalidated and does not call Validate, unlike
                // AddField.
                this.HasBeenValidated = false;
            }
        }
        /// <summary>
        /// New parameters start with AddField true.
        /// </summary>
        private bool _addField = true;
        public bool AddField
        {
            get => _addField;
            set
            {
                _addField = value;
                this.OnPropertyChanged(FieldNames.AddField);
                // Clear all errors and validate the parameter again
                this.HasBeenValidated = false;
                this.Validate();
            }
        }
        private FieldType _fieldType;
        /// <summary>
        /// Changing FieldType raises no notification and leaves the validation state untouched.
        /// </summary>
        public FieldType FieldType
        {
            get => _fieldType;
            set => _fieldType = value;
        }
        /// <summary>
        /// Holds the property names passed to OnPropertyChanged, built once from expressions that
        /// point at Value and AddField.
        /// </summary>
        public static class FieldNames
        {
            public static readonly string Value = ReflectionNameHelper.GetMemberNameWithArg<FieldParameter, string>(parameter => parameter.Value);
            public static readonly string AddField = ReflectionNameHelper.GetMemberNameWithArg<FieldParameter, bool>(parameter => parameter.AddField);
        }
    }
}
