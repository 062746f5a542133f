/*
 * Backs a tool page where the user picks a delimiter from an enum list and, when the custom choice
 * is picked, types their own delimiter text. The primary parameter holds the chosen enum value and
 * the secondary one holds the custom text. The view model writes each selection straight into its
 * parameter and relays the parameters' Complete and Error changes to the view. It also routes the
 * custom parameter's validation results to the CustomDelimiter property, and Dispose detaches the
 * handlers attached in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;
using SoldeVik.TelroDor.Validation;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class DelimiterPageViewModel : ParameterPageViewModel
    {
        public DelimiterPageViewModel(Parameters.IToolParameter primaryParameter, Parameters.IToolParameter secondaryParameter, string defaultFieldName = null)
            : base(primaryParameter, secondaryParameter)
        {
            _title = "Delimiter";
            // CustomDelimiterParam must be assigned first, because the subscriptions below and the
            // CustomDelimiter setter both dereference it.
            CustomDelimiterParam = secondaryParameter as StringValueParameter;
            ClearContentCommand = new RelayCommand((object _) =>
            {
                CustomDelimiter = string.Empty;
            });
            CustomDelimiterParam.PropertyChanged += ParameterPropertyChanged;
            CustomDelimiterParam.Validated += CustomDelimiter_Validated;
            DelimiterParam.PropertyChanged += ParameterPropertyChanged;
            // Delimiters builds fresh tuples on each read, so the current selection is found by
            // comparing the enum value in Item1 rather than by reference; the DelimiterValue
            // setter then writes that same value back to the parameter.
            DelimiterValue = Delimiters.Where(s => s.Item1 == DelimiterParam.Value).FirstOrDefault();
            // Copies the stored custom text into the backing field; the setter also writes the
            // same text back to the parameter.
            CustomDelimiter = CustomDelimiterParam.Value;
        }

        public System.Windows.Input.ICommand ClearContentCommand { get; private set; }

        public override bool Complete
        {
            get
            {
                // Picking the custom type requires non-empty text: CUSTOM with an empty string
                // gives false, while any other type ignores the text entirely.
                return base.Complete
                    && (DelimiterValue.Item1 != DelimiterType.CUSTOM
                    || !string.IsNullOrEmpty(CustomDelimiter));
            }
        }

        private string _customDelimiter;
        public string CustomDelimiter
        {
            get { return _customDelimiter; }
            // The chained assignment keeps the backing field and the parameter value identical,
            // and no change notification is raised here.
            set { CustomDelimiterParam.Value = _customDelimiter = value; }
        }

        private string _label;
        public string DelimiterLabel
        {
            // The text is fetched lazily and cached, but an empty value counts as not cached, so
            // assigning null or empty makes the next read fetch the localized text again; the
            // other label, tooltip and watermark properties follow the same pattern.
            get { return string.IsNullOrEmpty(_label) ? (_label = ResourceHelper.GetLocalizedEnumFlagDescription(_primaryParameter)) : _label; }
            set
            {
                this.RaisePropertyChanging(() => DelimiterLabel);
                _label = value;
                this.RaisePropertyChanged(() => DelimiterLabel);
            }
        }

        private string _watermark;
        public string DelimiterTooltip
        {
            get { return string.IsNullOrEmpty(_watermark) ? (_watermark = ResourceHelper.GetLocalizedEnumFlagTooltip(_primaryParameter)) : _watermark; }
            set
            {
                this.RaisePropertyChanging(() => DelimiterTooltip);
                _watermark = value;
                this.RaisePropertyChanged(() => DelimiterTooltip);
            }
        }

        private string _tooltipCustom;
        public string CustomDelimiterTooltip
        {
            get { return string.IsNullOrEmpty(_tooltipCustom) ? (_tooltipCustom = CustomDelimiterParam.DisplayTooltip) : _tooltipCustom; }
            set
            {
                this.RaisePropertyChanging(() => CustomDelimiterTooltip);
                _tooltipCustom = value;
                this.RaisePropertyChanged(() => CustomDelimiterTooltip);
            }
        }

        private string _labelCustom;
        public string CustomDelimiterLabel
        {
            get { return string.IsNullOrEmpty(_labelCustom) ? (_labelCustom = CustomDelimiterParam.Name) : _labelCustom; }
            set
            {
                this.RaisePropertyChanging(() => CustomDelimiterLabel);
                _labelCustom = value;
                this.RaisePropertyChanged(() => CustomDelimiterLabel);
            }
        }

        private string _watermarkCustom;
        public string CustomDelimiterWatermark
        {
            get { return string.IsNullOrEmpty(_watermarkCustom) ? (_watermarkCustom = CustomDelimiterParam.DisplayTooltip) : _watermarkCustom; }
            set
            {
                this.RaisePropertyChanging(() => CustomDelimiterWatermark);
                _watermarkCustom = value;
                this.RaisePropertyChanged(() => CustomDelimiterWatermark);
            }
        }

        public IEnumerable<Tuple<DelimiterType, string>> Delimiters
        {
            get
            {
                try
                {
                    // Descriptions are looked up in both resource managers; each read returns a
                    // new deferred sequence with one tuple per enum value, or null if building it
                    // throws.
                    var resourceManagers = new List<System.Resources.ResourceManager>() { ResourceHelper.Resources, ResourceHelper.DataItemResources };
                    return Enum.GetValues(typeof(DelimiterType))
                        .Cast<object>()
                        .Select(a => Tuple.Create((DelimiterType)a, ResourceHelper.GetLocalizedEnumFlagDescription(resourceManagers, typeof(DelimiterType), a)));
                }
                catch (Exception)
                {
                }
                return null;
            }
        }

        public Tuple<DelimiterType, string> DelimiterValue
        {
            get => _delimiterValue;
            set
            {
                // The enum parameter is updated first, then the text box toggle is wrapped in
                // Complete changing and changed notifications, because Complete depends on whether
                // CUSTOM is chosen.
                _delimiterValue = value;
                DelimiterParam.Value = value.Item1;
                this.RaisePropertyChanging(() => Complete);
                IsTextBoxEnabled = value.Item1 == DelimiterType.CUSTOM;
                this.RaisePropertyChanged(() => Complete);
            }
        }
        private Tuple<DelimiterType, string> _delimiterValue;

        public bool IsTextBoxEnabled
        {
            get => _textBoxEnabled;
            set => _textBoxEnabled = value;
        }
        private bool _textBoxEnabled = false;

        private StringValueParameter CustomDelimiterParam
        {
            get => _customDelimiterParam;
            set => _customDelimiterParam = value;
        }
        private StringValueParameter _customDelimiterParam = null;

        private EnumValueParameter<DelimiterType> DelimiterParam => (EnumValueParameter<DelimiterType>)_primaryParameter;

        protected override void Dispose(bool disposing)
        {
            // Removes exactly the three handlers added in the constructor, so the parameters stop
            // calling into this disposed page.
            CustomDelimiterParam.PropertyChanged -= ParameterPropertyChanged;
            CustomDelimiterParam.Validated -= CustomDelimiter_Validated;
            DelimiterParam.PropertyChanged -= ParameterPropertyChanged;

            base.Dispose(disposing);
        }

        private void CustomDelimiter_Validated(Parameters.IToolParameter parameter, IValidationResult validationResult)
        {
            // Reports the result under the CustomDelimiter property name, so the error attaches to
            // the custom text box binding.
            Validate(this, "CustomDelimiter", validationResult, true);
        }

        private void ParameterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Both parameters share this handler, and only Complete and Error are relayed; every
            // other property name is ignored.
            if (e.PropertyName == nameof(Complete))
                this.RaisePropertyChanged(() => Complete);
            if (e.PropertyName == nameof(Error))
                this.RaisePropertyChanged(() => Error);
        }
    }              
}
