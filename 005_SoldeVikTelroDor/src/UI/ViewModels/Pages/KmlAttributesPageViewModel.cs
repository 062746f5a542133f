/*
 * Backs a KML attributes page. It shows a selector for fixed KML parameters and, whenever the
 * input file parameter reports a new Value naming an existing file, reads that file's attribute
 * fields into a list of editable rows. Each row keeps the attribute name, an editable output field
 * name and the name first proposed for it. A boolean switch maps onto the enum parameter that
 * decides whether extra attributes are added, and selector warnings are shown only while that
 * switch is on. Disposing unhooks the file listener and unregisters the selector from the shared
 * IoC container.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.KML;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class KmlAttributesPageViewModel : ParameterPageViewModel
    {

        /// <summary>
        /// One row of the additional-attribute list. FieldName starts equal to DesiredFieldName and
        /// can be edited, while DesiredFieldName keeps the proposed name for later comparison or
        /// reset.
        /// </summary>
        public sealed class AdditionalAttributePageViewModel : BaseViewModel
        {
            public AdditionalAttributePageViewModel(string attributeName, string desiredFieldName)
            {
                AttributeName = attributeName;

                DesiredFieldName = FieldName = desiredFieldName;
            }

            public string AttributeName
            {
                get { return _attributeName; }
                set
                {
                    // Setting the same value raises no change events, so bound views are not
                    // refreshed needlessly.
                    if (value == _attributeName)
                        return;

                    OnPropertyChanging(PropertyNames.AttributeName);
                    _attributeName = value;
                    OnPropertyChanged(PropertyNames.AttributeName);
                }
            }

            public string FieldName
            {
                get { return _fieldName; }
                set
                {
                    if (value == _fieldName)
                        return;

                    OnPropertyChanging(PropertyNames.FieldName);
                    _fieldName = value;
                    OnPropertyChanged(PropertyNames.FieldName);
                }
            }

            public string DesiredFieldName { get; private set; }

            private static class PropertyNames
            {
                /// <summary>
                /// Names are taken from lambda expressions once, so renaming a property is caught
                /// by the compiler instead of leaving a stale string.
                /// </summary>
                public static readonly string AttributeName = Infrastructure.PropertySupport.ExtractPropertyName((AdditionalAttributePageViewModel x) => x.AttributeName);
                public static readonly string FieldName = Infrastructure.PropertySupport.ExtractPropertyName((AdditionalAttributePageViewModel x) => x.FieldName);
            }

            private string _attributeName;
            private string _fieldName;
        }

        public KmlAttributesPageViewModel(FileParameter inFile, ParametersParameter<KmlFixedParameterType> parameter, EnumValueParameter<KmlAddAdditionalAttributesType> enumAttrType) : base(parameter)
        {
            Title = parameter.ToString();
            _parametersSelectorVM = new ParametersSelectorViewModel<KmlFixedParameterType>(parameter) { ParametersUIModeButtonsAreColoredGreenWhenChecked = true };
            _fileParameter = inFile;
            // The file parameter holds a reference to this page through this handler for as long
            // as it lives, so Dispose must remove it.
            inFile.PropertyChanged += InFile_PropertyChanged;
            // The default view wraps the observable collection, so rows added or cleared in
            // InFile_PropertyChanged reach the bound UI.
            AdditionalAttributes = CollectionViewSource.GetDefaultView(_additionalAttributes);
            AddAdditionalAttributesParameter = enumAttrType;
        }

        public ParametersParameter<KmlFixedParameterType> FieldsParameter { get; }

        public EnumValueParameter<KmlAddAdditionalAttributesType> AddAdditionalAttributesParameter { get; }

        public ParametersSelectorViewModel<KmlFixedParameterType> ParametersSelectorVM { get { return _parametersSelectorVM; } }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                // Removing the handler stops the file parameter from keeping this page alive and
                // from refilling a list nobody shows.
                if (_fileParameter != null)
                    _fileParameter.PropertyChanged -= InFile_PropertyChanged;
                if (null != ParametersSelectorVM)
                    GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Unregister(ParametersSelectorVM);
            }

            base.Dispose(disposing);
        }

        public override string Error
        {
            get
            {
                return ParametersSelectorVM.Error;
            }
        }

        public override string Warning
        {
            get
            {
                // With additional attributes switched off, selector warnings are hidden, while
                // Error passes selector errors through in every case.
                if (!AddAdditionalAttributes)
                    return string.Empty;

                return ParametersSelectorVM.Warning;
            }
        }

        private void InFile_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Clearing first means every early return below leaves an empty list rather than the
            // rows of an earlier file.
            _additionalAttributes.Clear();

            if (!string.Equals(e.PropertyName, "Value"))
                return;

            var newValue = _fileParameter.Value;

            if (string.IsNullOrEmpty(newValue) || !System.IO.File.Exists(newValue))
                return;

            List<AttributeField> attributeFields = null;

            // Any exception while reading the file is swallowed and leaves the list empty, so a
            // malformed KML file does not break the page.
            try
            {
                attributeFields = KmlAttributes.GetAttributeFields(newValue);
                if (attributeFields == null)
                    return;
            }
            catch
            {
                return;
            }

            // Fields whose type is the enum's default value or Description are left out. The query
            // is lazy and is evaluated again by Any and by the foreach.
            var fields = attributeFields.Where(x => x.FieldType != default(AttributeFieldType) && x.FieldType != AttributeFieldType.Description);

            if (!fields.Any())
                return;

            foreach (var attr in fields)
            {
                _additionalAttributes.Add(new AdditionalAttributePageViewModel(attr.AttributeName, attr.DesiredName));
            }
        }

        public bool AddAdditionalAttributes
        {
            // Any enum value other than ADD_ADDITIONAL_ATTRIBUTES reads as false. Setting false
            // writes DONT_ADD_ADDITIONAL_ATTRIBUTES.
            get { return AddAdditionalAttributesParameter.Value == KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES; }
            set
            {
                OnPropertyChanging(() => AddAdditionalAttributes);
                AddAdditionalAttributesParameter.Value = value ? KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES : KmlAddAdditionalAttributesType.DONT_ADD_ADDITIONAL_ATTRIBUTES;
                OnPropertyChanged(() => AddAdditionalAttributes);
            }
        }

        public System.ComponentModel.ICollectionView AdditionalAttributes { get; }

        private void CorrectAdditionalAttributesFieldNames()
        {
        }

        private FileParameter _fileParameter;
        private ParametersSelectorViewModel<KmlFixedParameterType> _parametersSelectorVM;
        private ObservableCollection<AdditionalAttributePageViewModel> _additionalAttributes = new ObservableCollection<AdditionalAttributePageViewModel>();
    }
}
