/*
 * Wraps one string parameter for a bound text control and relays the parameter's changes to the
 * view. The constructor subscribes to PropertyChanged, and for a ToolParameter2 also to validation
 * and dependency events. Each of these handlers raises change notifications for Value or Enabled,
 * and a Values change replaces the auto-complete list. Value reads and writes go straight to the
 * parameter. Tooltip, watermark and label are fetched from the parameter on first read unless
 * overridden, and setters check ThrowIfObsolete before storing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Validation;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class StringControlViewModel : ControlViewModelBase
    {
        public StringControlViewModel(IStringValueParameter stringParameter)
        {
            if (stringParameter is null)
                throw new ArgumentNullException(nameof(stringParameter));

            _stringParameter = stringParameter;

            _stringParameter.PropertyChanged += ParameterPropertyChanged;

            // Only a ToolParameter2 raises Validated and DependencyParameterChanged. Other
            // parameters still update through PropertyChanged, but their validation results do not
            // reach this view model through these handlers.
            if (stringParameter is ToolParameter2 toolBaseParameter)
            {
                toolBaseParameter.Validated += _stringParameter_Validated;
                toolBaseParameter.DependencyParameterChanged += _stringParameter_DependencyParameterChanged;
            }
        }

        private void _stringParameter_Validated(IToolParameter parameter, IValidationResult validationResult)
        {
            // The validation result travels with the Value notification so the base class can
            // update the error state bound to the text box.
            OnPropertyChanged(nameof(Value), validationResult, updateHasErrors: true);
        }

        private void _stringParameter_DependencyParameterChanged(IToolParameter parameter)
        {
            OnPropertyChanged(nameof(Enabled));
        }

        private void ParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, ParameterPropertyNames.Value))
            {
                // Enabled is re-raised together with Value so bindings read both again after each
                // value change.
                OnPropertyChanged(nameof(Enabled));
                OnPropertyChanged(nameof(Value));
                return;
            }

            if (string.Equals(e.PropertyName, CollectionParameter.PropertyNames.Values))
            {
                // The list is rebuilt as a snapshot copy each time the parameter's Values change,
                // and the setter raises the change notification.
                AutoCompleteList = _stringParameter.AsCollectionParameter().Values.ToList();
            }
        }

        private readonly IStringValueParameter _stringParameter;

        public bool Enabled => _stringParameter.Enabled();

        private string _tooltip;
        public string Tooltip
        {
            get
            {
                // The cache is kept only when the description is non-blank. A blank description is
                // fetched again on every read, and setting a blank tooltip restores the
                // parameter's text on the next read.
                if (string.IsNullOrWhiteSpace(_tooltip))
                {
                    _tooltip = _stringParameter.Description();
                }

                return _tooltip;
            }
            set
            {
                ThrowIfObsolete();

                _tooltip = value;
                OnPropertyChanged();
            }
        }

        private string _watermark;
        public string Watermark
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_watermark))
                {
                    _watermark = _stringParameter.WatermarkText();
                }

                return _watermark;
            }
            set
            {
                ThrowIfObsolete();

                _watermark = value;
                OnPropertyChanged();
            }
        }

        private string _label;
        public string Label
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_label))
                {
                    _label = _stringParameter.DisplayName();
                }

                return _label;
            }
            set
            {
                ThrowIfObsolete();

                _label = value;
                OnPropertyChanged();
            }
        }

        public IToolParameter Parameter => _stringParameter;

        public bool ShowLabel => true;

        public string Value
        {
            get { return _stringParameter.StringEntryStringValue(); }
            set
            {
                // An unchanged value returns before ThrowIfObsolete, so a binding that writes back
                // the same text neither raises that check nor sends a notification.
                if (string.Equals(value, _stringParameter.StringEntryStringValue()))
                    return;

                ThrowIfObsolete();

                _stringParameter.StringEntryStringValue(value);
                OnPropertyChanged();
            }
        }

        private IReadOnlyList<string> _autoCompleteList;

        public IReadOnlyList<string> AutoCompleteList
        {
            get { return _autoCompleteList; }
            set
            {
                ThrowIfObsolete();

                _autoCompleteList = value;
                OnPropertyChanged();
            }
        }

        private bool _showClearTextButton;

        public bool ShowClearTextButton
        {
            get { return _showClearTextButton; }
            set
            {
                // Equal values are ignored before the obsolete check, the same way Value handles
                // them. This differs from Tooltip, which checks and notifies on every write.
                if (_showClearTextButton != value)
                {
                    ThrowIfObsolete();

                    _showClearTextButton = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _selectAllOnFocus;
        public bool SelectAllOnFocus
        {
            get
            {
                return _selectAllOnFocus;
            }
            set
            {
                if (_selectAllOnFocus != value)
                {
                    ThrowIfObsolete();

                    _selectAllOnFocus = value;
                    OnPropertyChanged();
                }
            }
        }

        public void ValidateValue()
        {
            // Results reach the view through the Validated handler wired in the constructor, not
            // through a return value. Any exception here, including a failed cast for a parameter
            // that is not a ToolParameter2, is discarded.
            try
            {
                ((ToolParameter2)Parameter).Validate();
            }
            catch
            {
                // ignored
            }
        }
    }
}
