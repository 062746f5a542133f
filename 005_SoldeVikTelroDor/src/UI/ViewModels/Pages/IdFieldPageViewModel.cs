/*
 * Presents a string parameter that names an ID field as a page, exposing its value, enabled
 * states, tooltip and watermark for binding, plus a command that clears the value. Property
 * setters write through to the parameter, and the handler on the parameter's PropertyChanged
 * re-raises the matching view model property, so changes made on either side refresh the view. The
 * parameter's validation results are passed to the base Validate under IdFieldName. The
 * constructor subscribes both handlers and Dispose removes them.
 */
using ArcGIS.Desktop.Core;

using System.Windows.Input;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels;
using static SoldeVik.TelroDor.DispatcherHelper;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class IdFieldPageViewModel : ParameterPageViewModel
    {
        #region Fields

        private string _tooltip;
        private string _watermark;

        private readonly ICommand _clearContentCommand;

        #endregion
        #region Properties

        private StringValueParameter IdFieldNameParam => (StringValueParameter)this.Parameter;

        #endregion
        #region Constructors

        public IdFieldPageViewModel(StringValueParameter stringParameter, string defaultFieldName = null)
            : base(stringParameter)
        {
            // Seeds the default name by writing the parameter's raw text field directly rather
            // than through IdFieldName, so no change notification is raised during construction; a
            // null default stores null.
            IdFieldNameParam._valueAsText = defaultFieldName;

            // Clearing goes through the IdFieldName setter, so the parameter's Value is updated
            // and IdFieldName is re-raised just as for a typed edit.
            _clearContentCommand = new RelayCommand((_) => { this.IdFieldName = string.Empty; });

            this.Parameter.PropertyChanged += ParameterPropertyChanged;
            this.IdFieldNameParam.Validated += IdFieldNameParam_Validated;
        }

        #endregion
        #region Event Handlers

        private void IdFieldNameParam_Validated(IToolParameter parameter, Validation.IValidationResult validationResult)
        {
            Validate(nameof(IdFieldName), validationResult, true);
        }

        /// <summary>
        /// Translates the parameter's property names into this view model's names; any name other
        /// than the three checked here is ignored.
        /// </summary>
        private void ParameterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ParameterPropertyNames.Enabled)
                RaisePropertyChanged(nameof(Enabled));

            if (e.PropertyName == ParameterPropertyNames.Value)
                RaisePropertyChanged(nameof(IdFieldName));

            if (e.PropertyName == ParameterPropertyNames.IdFieldEnabled)
                RaisePropertyChanged(nameof(IdFieldEnabled));
        }

        #endregion
        #region Overrides

        public bool Enabled
        {
            get => Parameter.Enabled;
            set
            {
                VerifyAccess();
                Parameter.Enabled = value;
                RaisePropertyChanged(nameof(Enabled));
            }
        }

        public string IdFieldName
        {
            get => IdFieldNameParam.Value;
            set
            {
                VerifyAccess();
                IdFieldNameParam.Value = value;
                RaisePropertyChanged(nameof(IdFieldName));
            }
        }

        public bool IdFieldEnabled
        {
            get => IdFieldNameParam.IdFieldEnabled;
            set
            {
                VerifyAccess();
                IdFieldNameParam.IdFieldEnabled = value;
                RaisePropertyChanged(nameof(IdFieldEnabled));
            }
        }

        /// <summary>
        ///     Tooltip for the <see cref="IdFieldName"/> text box.
        /// </summary>
        public string IdFieldTooltip
        {
            get
            {
                // A null or empty tooltip falls back to the parameter's Label, so assigning an
                // empty string restores the default on the next read.
                if (string.IsNullOrEmpty(_tooltip))
                    _tooltip = IdFieldNameParam.Label;

                return _tooltip;
            }
            set
            {
                VerifyAccess();
                _tooltip = value;
                RaisePropertyChanged(nameof(IdFieldTooltip));
            }
        }

        /// <summary>
        ///     Watermark for the <see cref="IdFieldName"/> text box.
        /// </summary>
        public string IdFieldWatermark
        {
            get
            {
                // Same fallback rule as the tooltip, using the parameter's DisplayName.
                if (string.IsNullOrEmpty(_watermark))
                    _watermark = IdFieldNameParam.DisplayName;

                return _watermark;
            }
            set
            {
                VerifyAccess();
                _watermark = value;
                RaisePropertyChanged(nameof(IdFieldWatermark));
            }
        }

        public ICommand ClearContentCommand => _clearContentCommand;

        /// <summary>
        /// Example: on an active page with IdFieldEnabled false the page is complete even with no
        /// name; with IdFieldEnabled true a null or empty name makes it incomplete; an inactive
        /// page is never complete.
        /// </summary>
        public override bool Complete => IsActive && (!IdFieldEnabled || !string.IsNullOrEmpty(IdFieldName));

        #endregion
        #region Overrides of ControlViewModelBase

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing drops the parameter's references to this view model, so later
            // parameter changes no longer call into a disposed page.
            this.Parameter.PropertyChanged -= ParameterPropertyChanged;
            this.IdFieldNameParam.Validated -= IdFieldNameParam_Validated;

            base.Dispose(disposing);
        }

        #endregion
    }
}
