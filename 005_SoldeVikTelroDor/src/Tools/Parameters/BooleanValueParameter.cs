/*
 * Holds an optional boolean tool parameter whose typed Value is mirrored into lowercase
 * ValueAsText. Text input flows back into Value through SetAsText parsing.
 */
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Parameters;
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Parameters
{
    public class BooleanValueParameter : ToolParameter2, SoldeVik.TelroDor.Parameters.IBooleanParameter
    {
        #region private properties

        private bool _booleanValue;

        #endregion

        #region Constructors

        public BooleanValueParameter(string toolName, string paramName, 
            ParameterType paramType = ParameterType.Optional, 
            ParameterDirection paramDirection = ParameterDirection.Input) 
            : base(toolName, paramName, paramType, paramDirection) { }

        #endregion

        #region public properties

        /// <summary>
        /// Shows the WriteAsText true and false constants rather than ValueAsText.
        /// </summary>
        public override string DisplayValue => (Value ? WriteAsText.DefaultTrueValue : WriteAsText.DefaultFalseValue);

        public bool Value
        {
            get => _booleanValue;
            set
            {
                // There is no equality check, so every assignment rewrites ValueAsText as "true"
                // or "false" and raises all three notifications.
                _booleanValue = value;
                ValueAsText = value.ToString().ToLower();
                OnPropertyChanged(PropertyNames2.Parameter.ValueAsText);
                OnPropertyChanged(PropertyNames2.ValueProperty.Value);
                OnPropertyChanged(PropertyNames2.Parameter.DisplayValue);
            }
        }

        public override Task SetAsText(string text)
        {
            // Blank or unparsable text leaves Value untouched. Boolean.TryParse ignores case and
            // surrounding whitespace, so " True " sets true; the returned task is already
            // completed.
            if (!String.IsNullOrWhiteSpace(text) && Boolean.TryParse(text, out bool value))
                Value = value;
            return Task.FromResult(0);
        }

        #endregion
    }
}
