/*
 * Adapts one text parameter for a bound text-entry page. Reads and writes of Value pass straight
 * through to the parameter, and the view model raises change notifications for the view. The
 * constructor subscribes to the parameter's property changes and, when it is a ToolParameter2, to
 * its validation and host-change events. Dispose removes the same handlers, so the two sets of
 * subscriptions must be kept in step. Validation results feed the tooltip through SetMessages, a
 * host change triggers revalidation, and a change of the parameter's value set rebuilds the
 * auto-complete list from its keys.
 */
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;
using System.Linq;
using System.Windows.Input;
using SoldeVik.TelroDor.Parameters;
using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class StringViewModel : ParameterPageViewModel
    {
        private readonly ITextParameter _stringParameter;
        private string _tooltip;
        private string _label;
        private string _watermark;
        private IReadOnlyList<string> _autoCompleteList;
        private bool _showClearTextButton;
        private bool _selectAllOnFocus;

        /// <summary>
        /// The parameter is passed to the base class as a one-element array before this null check
        /// runs.
        /// </summary>
        public StringViewModel(ITextParameter parameter)
            : base(new IParameter[] { parameter })
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            _stringParameter = parameter;

            // Handlers attached here are detached in Dispose, which repeats this cast rather than
            // storing its result.
            var toolParameter = _stringParameter as ToolParameter2;
            _stringParameter.PropertyChanged += ParameterPropertyChanged;

            if (toolParameter != null)
            {
                toolParameter.Validated += ParameterValidated;
                toolParameter.HostChanged += ParameterDependencyParameterChanged;
            }

            // Clearing goes through the Value setter, so it writes and notifies only when the
            // current value is not already empty.
            ClearContentCommand = new RelayCommand(_ => Value = string.Empty);
        }

        private void ParameterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // An Enabled change also re-announces Value, so bindings that depend on both are
            // refreshed.
            if (string.Equals(e.PropertyName, PropertyNames2.Parameter.Enabled))
            {
                OnPropertyChanged(nameof(Enabled));
                OnPropertyChanged(nameof(Value));
                return;
            }

            if (string.Equals(e.PropertyName, DictionaryParameter.DictionaryPropertyNames.Value))
            {
                OnPropertyChanged(nameof(Value));
                return;
            }

            if (string.Equals(e.PropertyName, DictionaryParameter.DictionaryPropertyNames.Values))
            {
                // The list is replaced with a new snapshot of the keys each time the value set
                // changes.
                AutoCompleteList = ((DictionaryParameter)(object)_stringParameter).Values.Keys.ToList();
            }
        }

        private void ParameterValidated(IParameter parameter, IMessageLog validationResult)
        {
            SetMessages(nameof(Tooltip), validationResult, true);
        }

        /// <summary>
        /// This is async void because it is an event handler, so nothing outside it awaits the
        /// revalidation.
        /// </summary>
        private async void ParameterDependencyParameterChanged(IParameter parameter)
        {
            try
            {
                if (_stringParameter is ToolParameter2 toolParameter)
                {
                    await toolParameter.Validate();
                }
            }
            catch
            {
            }
        }

        public bool Enabled => _stringParameter.Enabled;

        public string Tooltip
        {
            // While the field is null or empty, the getter falls back to the parameter's tooltip
            // and caches it. Setting an empty string makes the next read fall back again.
            get => string.IsNullOrEmpty(_tooltip) ? (_tooltip = _stringParameter.Tooltip) : _tooltip;
            set => SetProperty(ref _tooltip, value, nameof(Tooltip));
        }

        public string Watermark
        {
            get => _watermark;
            set => SetProperty(ref _watermark, value, nameof(Watermark));
        }

        public string Label
        {
            get => string.IsNullOrEmpty(_label) ? (_label = _stringParameter.Label) : _label;
            set => SetProperty(ref _label, value, nameof(Label));
        }

        public bool ShowLabel => true;

        public string Value
        {
            get => _stringParameter.Value;
            set
            {
                // Equal values, including two nulls, skip both the write and the notifications.
                if (!string.Equals(value, _stringParameter.Value))
                {
                    OnPropertyChanging(nameof(Value));

                    _stringParameter.Value = value;

                    OnPropertyChanged(nameof(Value));
                }
            }
        }

        public IReadOnlyList<string> AutoCompleteList
        {
            get => _autoCompleteList;
            set => SetProperty(ref _autoCompleteList, value, nameof(AutoCompleteList));
        }

        public bool ShowClearTextButton
        {
            get => _showClearTextButton;
            set => SetProperty(ref _showClearTextButton, value, nameof(ShowClearTextButton));
        }

        public ICommand ClearContentCommand { get; }

        public bool SelectAllOnFocus
        {
            get => _selectAllOnFocus;
            set => SetProperty(ref _selectAllOnFocus, value, nameof(SelectAllOnFocus));
        }

        /// <summary>
        /// For example, a required parameter whose value is "" is incomplete, while an optional one
        /// with the same value is complete whenever the base reports complete.
        /// </summary>
        public override bool Complete => base.Complete && (_stringParameter.Kind == ParameterType.Optional || !string.IsNullOrEmpty(_stringParameter.Value));

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed only while IsDisposed is false and disposing is true, but
            // base.Dispose runs in every case.
            if (!IsDisposed && disposing)
            {
                var toolParameter = _stringParameter as ToolParameter2;
                _stringParameter.PropertyChanged -= ParameterPropertyChanged;

                if (toolParameter != null)
                {
                    toolParameter.Validated -= ParameterValidated;
                    toolParameter.HostChanged -= ParameterDependencyParameterChanged;
                }
            }

            base.Dispose(disposing);
        }
    }
}
