/*
 * Builds a wizard page for choosing GPX attribute types, paired with a boolean option for keeping
 * additional attributes. The constructor titles the page from the parameter's display name and
 * wraps that parameter in a selector view model, marked required and shown with a plural name. The
 * boolean parameter gets its own control view model. Error and Warning are both taken from the
 * selector alone, and Dispose releases the selector and the boolean control.
 */
using System;
using System.ComponentModel;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class GPXAttributesPageViewModel : ParameterPageViewModel
    {
        private FileParameter _fileParameter;
        #region AddAdditionalAttributesVM
        private BooleanControlViewModel _addAdditionalAttributes;
        public BooleanControlViewModel AddAdditionalAttributesVM
        {
            get { return _addAdditionalAttributes; }
            private set { _addAdditionalAttributes = value; }
        }
        #endregion AddAdditionalAttributesVM


        /// <summary>
        /// Only the attribute-types parameter and the boolean parameter are passed to the base
        /// page. The file parameter is just stored.
        /// </summary>
        public GPXAttributesPageViewModel(FileParameter inFile, ParametersParameter<GPXAttributeTypes> parameter, BooleanValueParameter keepAddAttrib) : base(parameter, keepAddAttrib)
        {
            _title = parameter.DisplayName;
            ParametersSelectorViewModel<GPXAttributeTypes> parametersSelectorVM = new ParametersSelectorViewModel<GPXAttributeTypes>(parameter);
            parametersSelectorVM.SetPluralDisplayName();
            // The selector is marked required before it is stored, so its Error reflects an empty
            // selection.
            parametersSelectorVM.MakeRequired();
            _parametersSelectorVM = parametersSelectorVM;

            _fileParameter = inFile;
            // The boolean control view model is created from the parameter itself through
            // CreateBooleanControlViewModel.
            AddAdditionalAttributesVM = keepAddAttrib.CreateBooleanControlViewModel();
        }

        /// <summary>
        /// Only the selector's error is reported. The base page error and the boolean control add
        /// nothing here.
        /// </summary>
        public override string Error
        {
            get
            {
                return ParametersSelectorVM.Error;
            }
        }

        private readonly ParametersParameter<GPXAttributeTypes> _fieldsParameter;
        public ParametersParameter<GPXAttributeTypes> FieldsParameter
        {
            get { return _fieldsParameter; }
        }

        private ParametersSelectorViewModel<GPXAttributeTypes> _parametersSelectorVM;
        public ParametersSelectorViewModel<GPXAttributeTypes> ParametersSelectorVM
        {
            get { return _parametersSelectorVM; }
        }

        /// <summary>
        /// The selector's warning is shown only while HasWarning is true. Otherwise the result is
        /// an empty string rather than null.
        /// </summary>
        public override string Warning
        {
            get
            {
                return HasWarning ? ParametersSelectorVM.Warning : String.Empty;
            }
        }

        /// <summary>
        /// Both children are null-checked and disposed only on an explicit dispose while
        /// _isDisposed is unset. The base class is disposed in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_isDisposed && disposing)
            {
                if (ParametersSelectorVM != null)
                {
                    ParametersSelectorVM.Dispose();
                }

                if (AddAdditionalAttributesVM != null)
                {
                    AddAdditionalAttributesVM.Dispose();
                }
            }
                
            base.Dispose(disposing);
        }
    }
}
