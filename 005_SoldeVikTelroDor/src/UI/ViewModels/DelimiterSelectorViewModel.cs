/*
 * A view model for a page that pairs a delimiter choice from an enum with a free-text custom
 * delimiter. The constructor hands both parameters to the base page, keeps the second as the
 * custom-text parameter, selects the list entry matching the enum parameter's current value, and
 * subscribes to both parameters' events. Picking an entry writes the enum value back and switches
 * the text box on only for CUSTOM, while typing writes the text into the custom parameter. Dispose
 * removes every handler the constructor added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Resources;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;

using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Extensions;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class DelimiterSelectorViewModel : ParameterPageViewModel
    {
        private string _customDelimiter = null;
        private Tuple<DelimiterType, string> _delimiterValue = null;
        private string _watermark = null;
        private string _label = null;
        private string _labelCustom = null;
        private string _tooltipCustom = null;
        private string _watermarkCustom = null;

        public DelimiterSelectorViewModel(IParameter primaryParameter, IParameter secondaryParameter, string defaultFieldName = null)
            : base(new IParameter[] { primaryParameter, secondaryParameter })
        {
            this._title = "Set one or more delimiter characters";

            // The second parameter must be a FieldParameter; otherwise this yields null and the
            // event subscriptions below throw.
            this.CustomDelimiterParam = secondaryParameter as FieldParameter;
            // The enum parameter's value must match one of the listed entries, because the
            // DelimiterValue setter reads Item1 of whatever FirstOrDefault returns. This
            // assignment also sets IsTextBoxEnabled from the start.
            this.DelimiterValue = this.Delimiters.FirstOrDefault(s => s.Item1 == this.DelimiterParam.Value);
            
            this.CustomDelimiterParam.Validated += CustomDelimiter_Validated;
            this.DelimiterParam.PropertyChanged += ParameterPropertyChanged;
            this.CustomDelimiterParam.PropertyChanged += ParameterPropertyChanged;

            // Seeds the backing field from the parameter; the setter writes the same value back to
            // the parameter and raises change notifications.
            this.CustomDelimiter = this.CustomDelimiterParam.Value;

            // Clearing goes through the setter, so the parameter is emptied too, and Complete
            // turns false while CUSTOM is selected.
            this.ClearContentCommand = new RelayCommand((_) =>
            {
                this.CustomDelimiter = string.Empty;
            });
        }
        public ICommand ClearContentCommand { get; }
        /// <summary>
        /// The page is complete only if the base check passes, and for CUSTOM the text must also be
        /// non-empty. For example, CUSTOM with "" gives false, while any other type ignores the
        /// text box.
        /// </summary>
        public override bool Complete
        {
            get
            {
                if (base.Complete == false)
                {
                    return false;
                }

                if (this.DelimiterValue.Item1 != DelimiterType.CUSTOM)
                {
                    return true;
                }

                return string.IsNullOrEmpty(this.CustomDelimiter) == false;
            }
        }
        public string CustomDelimiter
        {
            get
            {
                return _customDelimiter;
            }
            set
            {
                // The field and the custom parameter are updated between the changing and changed
                // notifications, so listeners see the parameter already holding the new value.
                base.NotifyPropertyChanging(nameof(CustomDelimiter));
                _customDelimiter = value;
                this.CustomDelimiterParam.Value = value;
                base.NotifyPropertyChanged(nameof(CustomDelimiter));
            }
        }
        public string DelimiterLabel
        {
            get
            {
                // Only a non-empty value is cached, so a null or empty label falls back to the
                // parameter's label on every read. Setting it to empty restores the parameter's
                // text. The three getters below follow the same rule.
                if (string.IsNullOrEmpty(this._label) == false)
                {
                    return _label;
                }
                return _label = base.Parameter.Label;
            }
            set
            {
                base.NotifyPropertyChanging(nameof(DelimiterLabel));
                _label = value;
                base.NotifyPropertyChanged(nameof(DelimiterLabel));
            }
        }
        public string DelimiterTooltip
        {
            get
            {
                // This tooltip is cached in the field named _watermark, while the custom box's
                // watermark has its own field.
                if (string.IsNullOrEmpty(this._watermark) == false)
                {
                    return _watermark;
                }
                return this._watermark = base.Parameter.Tooltip;
            }
            set
            {
                base.NotifyPropertyChanging(nameof(DelimiterTooltip));
                _watermark = value;
                base.NotifyPropertyChanged(nameof(DelimiterTooltip));
            }
        }
        public string CustomDelimiterTooltip
        {
            get
            {
                if (string.IsNullOrEmpty(this._tooltipCustom) == false)
                {
                    return _tooltipCustom;
                }
                return this._tooltipCustom = this.CustomDelimiterParam.Tooltip;

            }
            set
            {
                base.NotifyPropertyChanging(nameof(CustomDelimiterTooltip));
                _tooltipCustom = value;
                base.NotifyPropertyChanged(nameof(CustomDelimiterTooltip));
            }
        }
        public string CustomDelimiterLabel
        {
            get
            {
                if (string.IsNullOrEmpty(this._labelCustom) == false)
                {
                    return _labelCustom;
                }
                return this._labelCustom = this.CustomDelimiterParam.Label;
            }
            set
            {
                base.NotifyPropertyChanging(nameof(CustomDelimiterLabel));
                _labelCustom = value;
                base.NotifyPropertyChanged(nameof(CustomDelimiterLabel));
            }
        }

        public string CustomDelimiterWatermark
        {
            get
            {
                if (string.IsNullOrEmpty(this._watermarkCustom) == false)
                {
                    return _watermarkCustom;
                }
                return this._watermarkCustom = this.CustomDelimiterParam.Watermark;
            }
            set
            {
                base.NotifyPropertyChanging(nameof(CustomDelimiterWatermark));
                _watermarkCustom = value;
                base.NotifyPropertyChanged(nameof(CustomDelimiterWatermark));
            }
        }

        public IEnumerable<Tuple<DelimiterType, string>> Delimiters
        {
            get
            {
                try
                {
                    var propertyType = typeof(DelimiterType);
                    var enumResourceManagers = ProjectInfo.GetManagers(propertyType);
                    // Each read builds a new sequence of enum values paired with their resource
                    // text. Select is deferred, so the text lookup runs only when the sequence is
                    // enumerated, outside this try.
                    return Enum.GetValues(propertyType).Cast<object>().Select(v => Tuple.Create((DelimiterType)v, ProjectInfo.GetText(enumResourceManagers, propertyType, v)));
                }
                catch (Exception) { }
                // Any failure while getting the resource managers yields null instead of a list.
                return null;

            }
        }
        public Tuple<DelimiterType, string> DelimiterValue
        {
            get
            {
                return _delimiterValue;
            }
            set
            {
                _delimiterValue = value;
                // The enum value reaches the parameter before the changing notification, so the
                // parameter never lags the selection.
                DelimiterParam.Value = value.Item1;
                base.NotifyPropertyChanging(nameof(DelimiterValue));
                // The text box is editable only when CUSTOM is picked; any other type disables it
                // without clearing the custom text.
                if (value.Item1 == DelimiterType.CUSTOM)
                {
                    IsTextBoxEnabled = true;
                }
                else
                {
                    IsTextBoxEnabled = false;
                }
                base.NotifyPropertyChanged(nameof(DelimiterValue));
            }
        }
        public bool IsTextBoxEnabled { get; set; }
        private FieldParameter CustomDelimiterParam { get; set; }
        /// <summary>
        /// The base page's Parameter cast to the enum parameter type; this throws if it is of
        /// another type.
        /// </summary>
        private EnumValueParameter<DelimiterType> DelimiterParam
        {
            get
            {
                return (EnumValueParameter<DelimiterType>)base.Parameter;
            }
        }

        /// <summary>
        /// Detaches the same three handlers attached in the constructor so the parameters no longer
        /// keep this view model alive.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.CustomDelimiterParam.PropertyChanged -= ParameterPropertyChanged;
            this.CustomDelimiterParam.Validated -= CustomDelimiter_Validated;
            this.DelimiterParam.PropertyChanged -= ParameterPropertyChanged;

            base.Dispose(disposing);
        }
        private void CustomDelimiter_Validated(IParameter parameter, IMessageLog validationResult)
        {
            // Custom-text validation messages are merged into the page's results under the
            // "DelimitedFieldName" key.
            base.MergeValidationResults("DelimitedFieldName", validationResult, true);
        }
        /// <summary>
        /// Shared by both parameters. A change to Enabled re-raises Complete, and a change to
        /// ValueAsText re-raises Enabled.
        /// </summary>
        private void ParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.Is(nameof(Parameter.Enabled)) == true)
            {
                base.NotifyPropertyChanged(nameof(Complete));
            }
            if (e.Is(nameof(Parameter.ValueAsText)) == true)
            {
                base.NotifyPropertyChanged(nameof(Enabled));
            }
        }
    }
}
