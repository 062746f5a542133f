/*
 * Backs a page where the user picks which GPX attribute types to export, plus a yes/no choice for
 * additional attributes. The attribute parameter drives a multi-value selector that has a
 * select-all option. Its validation only raises change notifications for Error and Warning. Both
 * values are read from the feature layer parameter. The page owns that feature layer parameter and
 * disposes it.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using System.ComponentModel;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Validation;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class GpxExportAttributesPageViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// Source of this page's Error and Warning text. Disposed by this page.
        /// </summary>
        FeatureLayerParameter _fileParameter;

        /// <summary>
        /// Only the attribute-type parameter goes to the base page. The feature layer and boolean
        /// parameters are held here instead.
        /// </summary>
        public GpxExportAttributesPageViewModel(FeatureLayerParameter inFile, ParametersParameter<GPXAttributeTypes> parameter, BooleanValueParameter enumAttrType):base(parameter)
        {
            _title = parameter.GetPageTitle();

            _fileParameter = inFile;
            // Raising Error and Warning changes makes bindings re-read them after each validation
            // of the attribute parameter.
            parameter.Validated += Parameter_Validated;
            ParametersSelectorVM = new ParametersSelectorViewModel<GPXAttributeTypes>(parameter) { Multivalue = true, ShowSelectAll = true };
            AddAdditionalAttributesParameter = enumAttrType;
            // The label can depend on the parameter's Value, so Value changes must re-raise it.
            AddAdditionalAttributesParameter.PropertyChanged += Parameter_PropertyChanged;
        }

        private void Parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Value changes are forwarded. Other property changes on the boolean parameter
            // raise nothing here.
            if (e.PropertyName == nameof(AddAdditionalAttributesParameter.Value))
                OnPropertyChanged(() => AddAdditionalAttributesLabel);
        }

        private void Parameter_Validated(IToolParameter parameter, IValidationResult validationResult)
        {
            OnPropertyChanged(() => Error);
            OnPropertyChanged(() => Warning);
        }
        public bool AddAdditionalAttributes { get => AddAdditionalAttributesParameter.Get<bool>(); set { OnPropertyChanging(() => AddAdditionalAttributes); AddAdditionalAttributesParameter.Set<bool>(value); OnPropertyChanged(() => AddAdditionalAttributes); } }
        public string AddAdditionalAttributesLabel
        {
            get 
            {
                // Uses the parameter's page title when DisplayName is null or empty.
                if (!string.IsNullOrEmpty(AddAdditionalAttributesParameter.DisplayName))
                    return AddAdditionalAttributesParameter.DisplayName;
                else
                    return AddAdditionalAttributesParameter.GetPageTitle();
            }
        }

        public BooleanValueParameter AddAdditionalAttributesParameter { get; }

        public override string Error => _fileParameter.Error;

        public override string Warning
        {
            get
            {
                // Warning stays empty until the base page reports it has validated. Error has no
                // such gate.
                if (!HasValidated)
                    return string.Empty;

                return _fileParameter.Warning;
            }
        }

        public ParametersSelectorViewModel<GPXAttributeTypes> ParametersSelectorVM { get; }

        protected override void Dispose(bool disposing)
        {
            // Runs cleanup only on the first explicit dispose. Finalizer calls or repeat calls
            // skip straight to the base.
            if (!IsDisposed && disposing)
            {
                if (_fileParameter != null)
                {
                    _fileParameter.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
