/*
 * Backs the wizard page for choosing which GPX geometry types to output, with Error and Warning
 * taken from a geometry-type selector view model. The page is complete when it is disabled or when
 * at least one geometry type is selected. When the selector raises a property change, the handler
 * clears the parent view model's CurrentInput and re-raises Complete so the wizard rechecks the
 * page. A nested view model pairs an attribute name with an editable output field name and keeps
 * the field name it was first given. Dispose detaches the input-file handler and releases the
 * selector.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class GPXOutputFeatureClassPageViewModel : ParameterPageViewModel
    {
        private FileParameter _fileParameter;
        private ParametersParameter<GPXGeometryTypes> _parameter;

        #region gpxGeometryDefaultFieldNames
        private Dictionary<GPXGeometryTypes, string> gpxGeometryDefaultFieldNames;
        #endregion gpxGeometryDefaultFieldNames


        public override string Error
        {
            get
            {
                return ParametersSelectorVM.Error;
            }
        }

        /// <summary>
        /// A disabled page is always complete. An enabled page needs a non-empty selection: zero
        /// selected values gives Count() &lt; 1, so the result is false, while two selected values
        /// give true.
        /// </summary>
        public override bool Complete
        {
            get
            {
                return !IsEnabled || !(ParametersSelectorVM.SelectedValues.Count() < 1);
            }
        }

        /// <summary>
        /// Holds one attribute name together with the output field name to use for it.
        /// </summary>
        public sealed class AdditionalAttributePageViewModel : BaseViewModel
        {
            /// <summary>
            /// The strings equal the property names, so change notifications match bindings to
            /// AttributeName and FieldName.
            /// </summary>
            private static class PropertyNames
            {
                public static readonly string AttributeName = nameof(AttributeName);
                public static readonly string FieldName = nameof(FieldName);
            }

            /// <summary>
            /// FieldName and DesiredFieldName start out equal. DesiredFieldName has a private
            /// setter and keeps this first value while FieldName may be edited.
            /// </summary>
            public AdditionalAttributePageViewModel(string attributeName, string desiredFieldName)
            {
                AttributeName = attributeName;
                FieldName = DesiredFieldName = desiredFieldName;
            }

            #region AttributeName
            private string _attributeName;
            public string AttributeName
            {
                get { return _attributeName; }
                set
                {
                    // Only a different value raises Changing and Changed, so assigning the current
                    // name again sends no notification.
                    if (value != _attributeName)
                    {
                        RaisePropertyChanging(PropertyNames.AttributeName);
                        _attributeName = value;
                        RaisePropertyChanged(PropertyNames.AttributeName);

                    }
                    return;
                }
            }
            #endregion AttributeName

            #region DesiredFieldName
            private string _desiredFieldName;
            public string DesiredFieldName
            {
                get { return _desiredFieldName; }
                private set { _desiredFieldName = value; }
            }
            #endregion DesiredFieldName

            #region FieldName
            private string _fieldName;
            public string FieldName
            {
                get { return _fieldName; }
                set
                {
                    // The same equality guard as AttributeName applies. Editing FieldName never
                    // changes DesiredFieldName, so the two can be compared after an edit.
                    if (value != _fieldName)
                    {
                        RaisePropertyChanging(PropertyNames.FieldName);
                        _fieldName = value;
                        RaisePropertyChanged(PropertyNames.FieldName);

                    }
                    return;
                }
            }
            #endregion FieldName
        }

        public SoldeVik.TelroDor.Tools.Parameters.ParametersParameter<GPXGeometryTypes> FieldsParameter { get; }

        #region ParametersSelectorVM
        private ParametersSelectorViewModel<GPXGeometryTypes> _parametersSelectorVM;
        public ParametersSelectorViewModel<GPXGeometryTypes> ParametersSelectorVM
        {
            get { return _parametersSelectorVM; }
        }
        /// <summary>
        /// CurrentInput is cleared on the parent before Complete is re-raised, so the wizard
        /// re-evaluates completeness with the input already reset.
        /// </summary>
        private void _parametersSelectorVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ParentViewModel.CurrentInput = string.Empty;
            RaisePropertyChanged(nameof(Complete));
        }
        #endregion ParametersSelectorVM

        /// <summary>
        /// The selector's warning is passed through only while HasWarning is true. Otherwise the
        /// result is an empty string.
        /// </summary>
        public override string Warning
        {
            get
            {
                return HasWarning ? ParametersSelectorVM.Warning : string.Empty;
            }
        }

        /// <summary>
        /// On an explicit dispose, the file-parameter handler is removed and the selector is
        /// disposed, each behind a null check, before the base class is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_isDisposed && disposing)
            {
                if (_fileParameter != null)
                {
                    _fileParameter.PropertyChanged -= InFile_PropertyChanged;
                }

                if (ParametersSelectorVM != null)
                {
                    ParametersSelectorVM.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InFile_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
