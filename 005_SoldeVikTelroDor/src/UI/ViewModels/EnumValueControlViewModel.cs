/*
 * Adapts an EnumValueParameter for an enum-picking control: display text comes straight from the
 * parameter, and Enabled and Value read and write through to it. The constructor subscribes to the
 * parameter's PropertyChanged and Validated events and turns them into change notifications under
 * this view model's own property names, so bindings refresh when the parameter changes on its own.
 * The list of selectable items is rebuilt from the parameter's Values on every read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Validation;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class EnumValueControlViewModel<TEnum> : ControlViewModelBase
        where TEnum : struct
    {
        /// <summary>
        /// Worked out once per instance so the handler can match a Values change by plain string
        /// comparison.
        /// </summary>
        private readonly string _valuesParameterPropertyName = PropertyChangedExtensions.GetPropertyName<EnumValueParameter<TEnum>, TEnum[]>(p => p.Values);
        private readonly EnumValueParameter<TEnum> _parameter;
        private bool _showItemsToolTip = true;

        public EnumValueControlViewModel(EnumValueParameter<TEnum> enumValueParam)
        {
            _parameter = enumValueParam ?? throw new ArgumentNullException("enumValueParam");
            _parameter.PropertyChanged += ParameterPropertyChanged;
            _parameter.Validated += _parameter_Validated;
        }

        private void _parameter_Validated(IToolParameter parameter, IValidationResult validationResult)
        {
            OnPropertyChanged(p => p.NotifyState, validationResult, true);
        }

        private void ParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        { 
            // Only the State, Enabled and Values names are forwarded; any other parameter property
            // change raises nothing here.
            if (e.PropertyName == PropertyChangedExtensions.GetPropertyName<IToolParameter, ParameterState>(p => p.State))
            {
                // A State change is reported as a change to Complete.
                OnPropertyChanged(p => p.Complete);
                return;
            }

            else if (e.PropertyName == PropertyChangedExtensions.GetPropertyName<IToolParameter, bool>(p => p.Enabled))
            {
                OnPropertyChanged(p => p.Enabled);
                return;
            }

            else if (e.PropertyName == _valuesParameterPropertyName)
            {
                OnPropertyChanged(p => p.ValuesUIItems);
                return;
            }
        }

        public string GroupName
        {
            get { return _parameter.GetGroupName(); }
        }

        public string Label
        {
            get { return _parameter.GetLabel(); }
        }

        public string Tooltip
        {
            get { return _parameter.GetTooltip(); }
        }

        public string Watermark
        {
            get { return _parameter.GetWatermark(); }
        }

        public bool Enabled
        {
            get { return _parameter.Enabled; }
            set { _parameter.Enabled = value; }
        }

        public bool Complete
        {
            // A required parameter that is empty gives false; an optional one gives true even when
            // empty, as long as ShowValue is true.
            get { return ShowValue && (_parameter.ParameterType == ParameterType.Optional || !_parameter.Empty); }
        }

        public TEnum Value
        {
            get { return _parameter.Value; }
            set
            {
                // IsEnumDefined accepts only declared members, so an undeclared value, such as a
                // flags combination with no member of its own, throws before anything is changed.
                if (!typeof(TEnum).IsEnumDefined(value)) throw new ArgumentException($"[{value}] is not valid enum value of [{typeof(TEnum)}]");
                // Setting the current value returns early, so no NotifyState change events are
                // raised.
                if (Equals(Value, value)) return;
                OnPropertyChanging(p => p.NotifyState);
                _parameter.Value = value;
                OnPropertyChanged(p => p.NotifyState);
            }
        }

        public IEnumerable<EnumUIItem<TEnum>> ValuesUIItems
        {
            get
            {
                IEnumerable<TEnum> values = this._parameter is null ? Enum.GetValues(typeof(TEnum)).OfType<TEnum>() : this._parameter.Values;
                // An item counts as allowed when its value is in the parameter's Values, and each
                // check scans that sequence.
                return EnumUIItem<TEnum>.Wrap(a => values.Contains(a));
            }
        }

        public bool ShowItemsToolTip
        {
            get { return _showItemsToolTip; }
            set
            {
                // Events are raised only for a real change.
                if (_showItemsToolTip != value)
                {
                    OnPropertyChanging(p => p.ShowItemsToolTip);
                    _showItemsToolTip = value;
                    OnPropertyChanged(p => p.ShowItemsToolTip);
                }
            }
        }
    }
}
