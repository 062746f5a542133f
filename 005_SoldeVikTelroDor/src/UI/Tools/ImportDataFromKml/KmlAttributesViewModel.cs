/*
 * Backs a KML import page where the user picks fixed output fields and sees the extra attributes
 * found in the input file's schema. A change to the input file's text rebuilds the attribute rows
 * and then recomputes their output field names. A change to the output dataset caption, or to the
 * main parameter's value, only recomputes the names. Names are checked in one batch with the
 * selected fixed fields under the file geodatabase profile. Each row keeps the schema's suggested
 * name apart from the corrected name that is shown.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Data;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.ImportDataFromKml
{
    public sealed class KmlAttributesViewModel : ParameterPageViewModel
    {
        private readonly SourceItemList _inputFileParameter;
        private readonly OutputFeatureClassParameter _outputDatasetParameter;
        /// <summary>
        /// Backing store for AdditionalAttributes. RefreshAttributes refills it and
        /// CorrectAdditionalAttributesFieldNames rewrites each row's FieldName.
        /// </summary>
        private readonly ObservableCollection<AdditionalAttributeViewModel> _additionalAttributes = new();

        public KmlAttributesViewModel(
            EnumChoiceParameter<KmlFixedParameterType> mainParametersParameter,
            EnumValueParameter<KmlAddAdditionalAttributesType> addAdditionalAtributesParameter,
            SourceItemList inputFileParameter,
            OutputFeatureClassParameter outputDatasetParameter
            )
            : base(mainParametersParameter)
        {
            // The selector starts with the parameter's default field names selected, so name
            // correction has fixed fields to check against before the user changes anything.
            var parametersSelectorVM = new ParametersSelectorViewModel<KmlFixedParameterType>(mainParametersParameter, false);
            parametersSelectorVM.SelectedParameters = mainParametersParameter.DefaultFieldNames.AsReadOnly();
            ParametersSelectorVM = parametersSelectorVM;

            AddSubPage(ParametersSelectorVM);

            mainParametersParameter.ValueChanged += OnParameterValueChanged;

            // The default view wraps the same collection, so Clear and Add in RefreshAttributes
            // show up in the bound list without reassigning this property.
            AdditionalAttributes = CollectionViewSource.GetDefaultView(_additionalAttributes);

            AddAdditionalAttributesParameter = addAdditionalAtributesParameter;

            _inputFileParameter = inputFileParameter;
            _inputFileParameter.PropertyChanged += InputFilePropertyChanged;

            _outputDatasetParameter = outputDatasetParameter;
            _outputDatasetParameter.PropertyChanged += OutputDatasetPropertyChanged;
        }

        public EnumChoiceParameter<KmlFixedParameterType> FieldsParameter { get; }

        public EnumValueParameter<KmlAddAdditionalAttributesType> AddAdditionalAttributesParameter { get; }

        public ParametersSelectorViewModel<KmlFixedParameterType> ParametersSelectorVM { get; }


        /// <summary>
        /// Removes the three handlers attached in the constructor before the base class disposes.
        /// The main parameter's handler is removed only when PrimaryParam is a ToolParameter2.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                if (PrimaryParam is ToolParameter2 parameter)
                {
                    parameter.ValueChanged -= OnParameterValueChanged;
                }

                ParametersSelectorVM?.Dispose();

                if (_inputFileParameter != null)
                {
                    _inputFileParameter.PropertyChanged -= InputFilePropertyChanged;
                }

                if (_outputDatasetParameter != null)
                {
                    _outputDatasetParameter.PropertyChanged -= OutputDatasetPropertyChanged;
                }
            }

            base.Dispose(disposing);
        }

        public override string Error => ParametersSelectorVM.Error;

        /// <summary>
        /// Warnings are hidden until the page reports Complete. Errors are always passed through
        /// from the selector.
        /// </summary>
        public override string Warning => Complete ? ParametersSelectorVM.Warning : string.Empty;

        /// <summary>
        /// Maps the two-valued enum parameter onto a checkbox-style bool. The setter raises
        /// changing and changed notifications around the write.
        /// </summary>
        public bool AddAdditionalAttributes
        {
            get
            {
                return AddAdditionalAttributesParameter.Value == KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES;
            }
            set
            {
                OnPropertyChanging(() => AddAdditionalAttributes);
                AddAdditionalAttributesParameter.Value = value ? KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES : KmlAddAdditionalAttributesType.DONT_ADD_ADDITIONAL_ATTRIBUTES;
                OnPropertyChanged(() => AddAdditionalAttributes);
            }
        }

        public ICollectionView AdditionalAttributes { get; }

        /// <summary>
        /// Reacts only to ValueAsText changes. The rows must be rebuilt before the names are
        /// corrected, because correction reads the current rows. Being async void, any exception is
        /// swallowed here so it cannot escape to the event source.
        /// </summary>
        private async void InputFilePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != PropertyNames2.Parameter.ValueAsText)
                return;

            try
            {
                RefreshAttributes();
                await CorrectAdditionalAttributesFieldNames();
            }
            catch
            {
                //Do nothing
            }
        }

        /// <summary>
        /// Reacts only to Caption changes on the output dataset, and then recomputes the field
        /// names.
        /// </summary>
        private async void OutputDatasetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != PropertyNames2.DatasetProperties.Caption)
                return;

            try
            {
                await CorrectAdditionalAttributesFieldNames();
            }
            catch
            {
                //Do nothing
            }
        }

        private async void OnParameterValueChanged(IParameter parameter)
        {
            try
            {
                await CorrectAdditionalAttributesFieldNames();
            }
            catch
            {
                //Do nothing
            }
        }

        /// <summary>
        /// The collection is cleared first, so the list ends up empty when the path is blank, the
        /// file is missing, the schema read throws, or the schema has no fields.
        /// </summary>
        private void RefreshAttributes()
        {
            var attributesVMs = _additionalAttributes;

            attributesVMs.Clear();

            var inputPath = _inputFileParameter.ValueAsText;

            if (string.IsNullOrWhiteSpace(inputPath) || !File.Exists(inputPath))
                return;

            List<KmlFieldSpec>? attributes = null;

            try
            {
                attributes = KmlUtils.GetSchemaFields(inputPath);
            }
            catch
            {
                //Do nothing

            }

            if (attributes is null || attributes.Count == 0)
                return;

            foreach (var attribute in attributes)
                attributesVMs.Add(new AdditionalAttributeViewModel(attribute.AttributeLabel, attribute.FieldName));
        }

        /// <summary>
        /// Nothing happens when there are no rows or the output path is empty.
        /// </summary>
        private async Task CorrectAdditionalAttributesFieldNames()
        {
            if (!_additionalAttributes.Any())
                return;

            var outputDatasetPath = _outputDatasetParameter.ValueAsText;

            //If no dataset path is set then we cannot correct the field names
            if (string.IsNullOrEmpty(outputDatasetPath))
                return;

            var fileGeodatabaseProfile = FieldTypeProfile.FileGDB;

            var fieldsList = new List<FieldDescriptor>();
            var parameters = ParametersSelectorVM.SelectedParameters;

            if (parameters != null)
            {
                fieldsList.AddRange(parameters.Values.Select(v => new FieldDescriptor { Name = v, Type = FieldType.String }));
            }

            // Remembers how many fixed-field descriptors come first, so their validation results
            // can be skipped later.
            var count = fieldsList.Count;

            // Each row is validated from DesiredFieldName, not from its current FieldName, so
            // running this again starts from the schema name every time.
            fieldsList.AddRange(_additionalAttributes.Select(a => new FieldDescriptor { Name = a.DesiredFieldName, Type = FieldType.String }));

            // Results are matched to rows by position. For example, with 3 selected fixed fields
            // and 2 rows there are 5 descriptors; Skip(3) leaves 2 results, paired in order with
            // the 2 rows. Zip is lazy, so ToList is what actually runs the assignments.
            var validationResults = FieldNameValidator.Validate(fieldsList, fileGeodatabaseProfile).Skip(count);
            _additionalAttributes.Zip(validationResults, (additionalAttribute, validationResult) => additionalAttribute.FieldName = validationResult.ValidFieldName).ToList();
        }

        /// <summary>
        /// One attribute from the KML schema. FieldName starts equal to the desired name and is
        /// later overwritten with the validated name.
        /// </summary>
        public sealed class AdditionalAttributeViewModel : BaseViewModel
        {
            private string _attributeName;
            private string _fieldName;

            public AdditionalAttributeViewModel(string attributeName, string desiredFieldName)
            {
                AttributeName = attributeName;
                FieldName = desiredFieldName;
                DesiredFieldName = desiredFieldName;
            }

            public string AttributeName
            {
                get => _attributeName;
                set => SetProperty(ref _attributeName, value);
            }

            public string FieldName
            {
                get => _fieldName;
                set => SetProperty(ref _fieldName, value);
            }

            /// <summary>
            /// Read-only after construction; it holds the schema's suggested field name used as
            /// input for every validation pass.
            /// </summary>
            public string DesiredFieldName { get; }
        }
    }
}
