/*
 * Wraps a boolean tool parameter for a checkbox-style control, exposing its label, tooltip,
 * enabled state and value. The parameter's validation results are recorded as errors on Value, and
 * its property changes are re-raised as view model notifications. The setters write straight back
 * to the parameter.
 */
using System;
using System.ComponentModel;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Validation;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class BooleanControlViewModel : ControlViewModelBase
    {
        readonly IBooleanParameter _booleanParameter;

        public BooleanControlViewModel(IBooleanParameter booleanParameter)
        {
            if (booleanParameter == null)
                throw new ArgumentNullException("booleanParameter");
            _booleanParameter = booleanParameter;
            ((ToolParameter2)_booleanParameter).ValidationResultChanged += this.ParameterValidated;
            ((ToolParameter2)_booleanParameter).PropertyChanged += ParameterPropertyChanged;
        }

        private void ParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case ToolParameter.PropertyNames.Value:
                    this.NotifyPropertyChanged("Value");
                    break;
                case ToolParameter.PropertyNames.Enabled:
                    // An empty name tells bindings to re-read every property, since enabling can
                    // affect more than one of them.
                    this.NotifyPropertyChanged(String.Empty);
                    break;
            }
        }

        private void ParameterValidated(IToolParameter parameter, IValidationResult validationResult)
        {
            // Every validation result is attached to Value, the only editable property of this
            // view model.
            this.AddError("Value", validationResult, addCommon: true);
        }

        public string Label
        {
            get
            {
                return _booleanParameter.Label;
            }
        }

        public string Tooltip
        {
            get
            {
                return _booleanParameter.Tooltip;
            }
        }

        public bool Enabled
        {
            get
            {
                return _booleanParameter.IsEnabled;
            }
            set
            {
                _booleanParameter.SetEnabled(value);
            }
        }

        public bool Value
        {
            get
            {
                return _booleanParameter.Value;
            }
            set
            {
                // Assigning the current value returns early, so there is no reset, no
                // notification, and the parameter is not touched.
                if (value == _booleanParameter.Value)
                    return;
                this.ResetValue("Value");
                _booleanParameter.Value = value;
                this.NotifyPropertyChanged("Value");
            }
        }
    }
}
