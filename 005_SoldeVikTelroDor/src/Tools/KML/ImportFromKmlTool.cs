/*
 * Imports a KML or KMZ file into a feature class, with an optional layer file, and keeps the tool
 * dialog's choices between sessions. ConstructParameters builds nine parameters,
 * ValidateParameterInternal checks them one at a time, and the update callbacks adjust the output
 * name and the layer option. Execute reads the same parameters, turns them into a KmlImportOptions
 * and runs a KmlImportWorker, and it records usage statistics before and after the import.
 * _isInputValid is written while the input file is validated and read by UpdateOutputFeatureClass.
 * SaveParametersState and LoadParametersState copy values between the parameters and the
 * customizable properties in opposite directions.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Tools.KML;

/// <summary>
/// The tool is registered as a hidden customizable component, and its public properties hold the
/// state saved by SaveParametersState.
/// </summary>
[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
public sealed class ImportFromKmlTool : ToolBase
{
    /// <summary>
    /// Default field names for the fixed attributes; any enum value missing here gets a null
    /// default through GetValueOrDefault in ConstructParameters.
    /// </summary>
    private static readonly Dictionary<KmlFixedParameterType, string> ParametersDefaultFieldNames = new()
    {
        { KmlFixedParameterType.NAME, "Name" },
        { KmlFixedParameterType.DESCRIPTION, "Descr" },
    };

    [CustomizableProperty(false)]
    public bool IncludeZCoordinate { get; set; }
    [CustomizableProperty(false)]
    public bool ImportVisiblePlacemarksOnly { get; set; }
    [CustomizableProperty(false)]
    public bool SplitOutputByFolders { get; set; }
    [CustomizableProperty(null)]
    public AttributesConfig Attributes { get; set; }

    /// <summary>
    /// Starts false and is rewritten on every validation of the input KML, so the output name is
    /// not derived from the input until that file has opened once without errors.
    /// </summary>
    private bool _isInputValid;

    /// <summary>
    /// Parameter names used as keys into Parameters and as the cases in ValidateParameterInternal,
    /// so each one must match the name given when its parameter is constructed.
    /// </summary>
    private const string IN_KML_FILE = "in_kml_file";
    private const string OUT_DATASET = "out_dataset";
    private const string OUT_LAYER = "out_layer";
    private const string FIXED_PARAMETERS = "fixed_parameters";
    private const string KEEP_ADD_ATTRS = "keep_additional_attributes";
    private const string KEEP_Z = "keep_z";
    private const string IMPORT_PMS = "import_placemarks";
    private const string SPLIT_OUTPUT = "split_output";
    private const string EXTENT_OF_INPUT = "extent_of_input";

    #region validation of output fields

    /// <summary>
    /// Runs FieldNameValidator on the queued task thread with the field list, the datastore profile
    /// and the existing field count, and passes null for the other three arguments.
    /// </summary>
    public static Task<IEnumerable<FieldValidation>> ValidateAsync(IReadOnlyList<FieldDescriptor> fields, FieldTypeProfile validateDatastoreInfo, int existingFieldsCount)
    {
        return QueuedTask.Run(() =>
        {
            return FieldNameValidator.Validate(
                fields,
                validateDatastoreInfo,
                null,
                existingFieldsCount,
                null,
                null);
        });
    }

    #endregion

    #region ToolBase members

    public override IParameterCollection ConstructParameters()
    {
        // Combined flags for point, polyline and polygon datasets, used below to keep only the
        // field kinds whose Scope contains all three flags; a kind scoped to points only is
        // dropped.
        var owner = DatasetKinds.PointDataset | DatasetKinds.PolylineDataset | DatasetKinds.PolygonDataset;

        // INPUT KML
        var inputKmlParameter = new SourceItemList(
            Name,
            IN_KML_FILE,
            new DatasetOptions
            {
                DatasetType = XtDatasetType.File,
                FileFilters = new[] { new FileSelectionFilter(Properties.Resources.KmlFileFilter, ".kml", ".kmz") },
            },
            ParameterType.Required,
            false);

        // OUTPUT DATASET
        var outputDatasetParameter = new OutputFeatureClassParameter(Name, OUT_DATASET, ParameterType.Required);
        // The output feature class names the input KML as its host, and UpdateOutputFeatureClass
        // runs as its update handler.
        outputDatasetParameter.AddHostParameter(inputKmlParameter);
        outputDatasetParameter.AddUpdateHandler(UpdateOutputFeatureClass);

        // OUTPUT LAYER
        var outputLayerParameter = new OutputFileParameter(Name, OUT_LAYER, ParameterType.Optional, ParameterDirection.Output)
        {
            DesiredExtension = "lyrx",
            Enabled = MapView.Active?.Map != null,
        };
        outputLayerParameter.AddFileFilter(Properties.Resources.LyrxFileFilter, ["lyrx"]);
        outputLayerParameter.AddHostParameter(inputKmlParameter);
        outputLayerParameter.AddUpdateHandler(UpdateOutputLayer);

        // FIXED ATTRIBUTES
        var fixedParameters = EnumHelper.GetValues<KmlFixedParameterType>()
            .ToDictionary(parameter => parameter, parameter => new ParameterDescription
            {
                DisplayName = ReflectionNameHelper.GetEnumDisplayName(parameter),
                Description = ReflectionNameHelper.GetEnumDescription(parameter),
                DefaultFieldName = ParametersDefaultFieldNames.GetValueOrDefault(parameter),
                FieldType = FieldType.String,
                EditingTypes = XtParameterEditingType.New,
            });
        // One entry per KmlFixedParameterType, each described as a new string field with the
        // default name from the table above.
        var fixedAttributesParameter = new EnumChoiceParameter<KmlFixedParameterType>(Name, FIXED_PARAMETERS, ParameterType.Optional, fixedParameters, null);
        // Extra names for the fixed-attribute parameter, taken from field kinds that apply to
        // every geometry type the tool can write.
        fixedAttributesParameter.AdditionalNames = FeatureFieldKind.AllKinds
            .Where(f => (f.Scope & owner) == owner)
            .Select(f => f.FieldName)
            .ToList();
        // Every fixed attribute is offered and, because Keys is set to the same values, every one
        // is selected by default.
        fixedAttributesParameter.Values = EnumHelper.GetValues<KmlFixedParameterType>().ToArray();
        fixedAttributesParameter.Keys = fixedAttributesParameter.Values;
        fixedAttributesParameter.AddHostParameter(outputDatasetParameter);

        // ADDITIONAL OPTIONS
        var keepAdditionalAttributesParameter = new EnumValueParameter<KmlAddAdditionalAttributesType>(Name, KEEP_ADD_ATTRS, ParameterType.Optional, ParameterDirection.Input, null)
        {
            Value = KmlAddAdditionalAttributesType.DONT_ADD_ADDITIONAL_ATTRIBUTES,
        };
        // Defaults are no Z, all placemarks, no splitting and no additional attributes;
        // LoadParametersState may replace them.
        var keepZParameter = new EnumValueParameter<KeepZType>(Name, KEEP_Z, ParameterType.Optional, ParameterDirection.Input, null)
        {
            Value = KeepZType.DONT_KEEP_Z,
        };
        var importPlacemarksParameter = new EnumValueParameter<KmlImportPlacemarksType>(Name, IMPORT_PMS, ParameterType.Optional, ParameterDirection.Input, null)
        {
            Value = KmlImportPlacemarksType.ALL_PLACEMARKS,
        };
        var splitOutputParameter = new EnumValueParameter<KmlSplitOutputType>(Name, SPLIT_OUTPUT, ParameterType.Optional, ParameterDirection.Input, null)
        {
            Value = KmlSplitOutputType.DONT_SPLIT,
        };
        // Optional extent; when it is left unset, Execute imports without clipping.
        var extentParameter = new EnvelopeParameter(Name, EXTENT_OF_INPUT, ParameterType.Optional, ParameterDirection.Input);

        // The order of this collection is the order the parameters are listed in.
        return new NamedItemCollection
        {
            inputKmlParameter,
            outputDatasetParameter,
            outputLayerParameter,
            fixedAttributesParameter,
            keepAdditionalAttributesParameter,
            keepZParameter,
            importPlacemarksParameter,
            splitOutputParameter,
            extentParameter,
        };
    }

    #endregion

    #region Param input validation - ValidateParameterInternal

    protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
        // Yields once, so the rest of the method runs after control has returned to the caller.
        await Task.Yield();

        switch (param.Name)
        {
            case IN_KML_FILE:
                {
                    var inputKmlParameter = (SourceItemList)param;
                    // The file is only opened when a value is present and no earlier error is
                    // recorded.
                    if (!inputKmlParameter.IsEmpty2 && !result.HasErrors)
                    {
                        var inputKmlPath = inputKmlParameter.ValueAsText;
                        try
                        {
                            // The source is opened only to prove it can be read and is disposed at
                            // once; any exception marks the input as invalid.
                            using var kmlSource = KmlSourceFactory.Open(inputKmlPath, true);
                        }
                        catch
                        {
                            result.AddError(Properties.Resources.Messages_InvalidInputKml, ErrorSeverity.High);
                        }
                    }

                    // An empty input with no errors also counts as valid here.
                    _isInputValid = !result.HasErrors;
                    break;
                }
            case OUT_DATASET:
                {
                    // ValidateOutputDataset returns an empty string when the workspace exists and
                    // the message text otherwise.
                    result.AddError(ValidateOutputDataset(Parameters), ErrorSeverity.High);
                    break;
                }
            case FIXED_PARAMETERS:
                {
                    var fixedAttributesParameter = (EnumChoiceParameter<KmlFixedParameterType>)param;
                    var fieldNames = fixedAttributesParameter.DisplayNames;
                    // Field checks only run when at least one fixed attribute has a field name and
                    // an output dataset is set.
                    if (fieldNames != null && fieldNames.Count != 0)
                    {
                        var outputDatasetParameter = (OutputFeatureClassParameter)Parameters[OUT_DATASET];
                        if (!outputDatasetParameter.IsEmpty2)
                        {
                            // The datastore profile comes from the output workspace; when it is
                            // null the field names are not checked.
                            var datastoreInfo = FieldTypeProfile.ForWorkspace(outputDatasetParameter.Workspace);
                            if (datastoreInfo != null)
                            {
                                // The log from CreateFieldCollection replaces result rather than
                                // being merged into it.
                                result = ParameterValidator.CreateFieldCollection<KmlFixedParameterType>(fixedAttributesParameter, datastoreInfo, null, ValidationDatasetType.FeatureClass, null);
                            }
                        }
                    }
                    break;
                }
            case EXTENT_OF_INPUT:
                {
                    // The extent may be null or wrapped, and Unwrap turns it into an Envelope or
                    // null.
                    var envelope = EnvelopeExtractor.Unwrap<Envelope>((param as EnvelopeParameter)?.Extent);
                    // Falls back to a tolerance of 1e-10 when the envelope or its spatial
                    // reference is missing.
                    var tolerance = envelope?.SpatialReference?.XYTolerance ?? 1e-10;
                    // A missing extent passes; an empty one, or one narrower or shorter than the
                    // tolerance, fails, for example width 0.0005 with tolerance 0.001.
                    if (envelope != null
                        && (envelope.IsEmpty || envelope.Width < tolerance || envelope.Height < tolerance))
                    {
                        result.AddError(Properties.Resources.NonEmptyEnvelopeRequired, ErrorSeverity.High);
                    }
                    break;
                }
        }
        return result;
    }

    #endregion

    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
        var inputKmlParameter = (SourceItemList)parameters[IN_KML_FILE];
        var inputKmlPath = inputKmlParameter.ValueAsText;
        var outputDatasetParameter = (OutputFeatureClassParameter)parameters[OUT_DATASET];
        var outputPath = outputDatasetParameter.Workspace;
        var outputName = outputDatasetParameter.DatasetName;
        // The feature dataset name is passed on below as OutputFeatureDatasetName.
        var outputFieldName = outputDatasetParameter.FeatureDatasetName;
        // Records the output datastore type on the queued task thread before the import runs.
        await QueuedTask.Run(() => ParameterStatistics.SetOutputDatastoreType(outputDatasetParameter, Name));

        var outputLayerPath = ((OutputFileParameter)parameters[OUT_LAYER]).ValueAsText;
        var keepZParameter = ((EnumValueParameter<KeepZType>)parameters[KEEP_Z]).Value == KeepZType.KEEP_Z;
        // True only when the user chose to import visible placemarks only.
        var importPMsParameter = ((EnumValueParameter<KmlImportPlacemarksType>)parameters[IMPORT_PMS]).Value == KmlImportPlacemarksType.VISIBLE_PLACEMARKS_ONLY;

        var extent = ((EnvelopeParameter)parameters[EXTENT_OF_INPUT]).Extent;
        // No extent gives a null filter, and isExtentUsed is true only for a non-null, non-empty
        // envelope, so an empty envelope imports everything.
        var clipSpatialFilter = extent == null ? null : EnvelopeExtractor.Unwrap<Envelope>(extent);
        var isExtentUsed = clipSpatialFilter is { IsEmpty: false };

        var keepFieldsConfig = new List<KmlFieldSpec>();
        var fixedFieldNames = ((EnumChoiceParameter<KmlFixedParameterType>)parameters[FIXED_PARAMETERS]).DisplayNames;
        // Only selected fixed attributes become field specs, each taking the field name the user
        // entered in the dialog.
        if (fixedFieldNames.ContainsKey(KmlFixedParameterType.NAME))
        {
            var nameField = KmlFieldSpec.NameField;
            nameField.FieldName = fixedFieldNames[KmlFixedParameterType.NAME];
            keepFieldsConfig.Add(nameField);
        }
        if (fixedFieldNames.ContainsKey(KmlFixedParameterType.DESCRIPTION))
        {
            var descriptionField = KmlFieldSpec.DescriptionAttribute;
            descriptionField.FieldName = fixedFieldNames[KmlFixedParameterType.DESCRIPTION];
            keepFieldsConfig.Add(descriptionField);
        }

        var keepAddAttrsParameter = ((EnumValueParameter<KmlAddAdditionalAttributesType>)parameters[KEEP_ADD_ATTRS]).Value;
        var splitOutputParameter = ((EnumValueParameter<KmlSplitOutputType>)parameters[SPLIT_OUTPUT]).Value;

        // Stays null unless additional attributes are kept and the output is split by folders.
        IDictionary<string, List<KmlFieldSpec>> namedSequences = null;
        if (keepAddAttrsParameter == KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES)
        {
            if (splitOutputParameter == KmlSplitOutputType.DONT_SPLIT)
            {
                // Without splitting, the schema fields from the KML are appended after the fixed
                // fields into one common list.
                keepFieldsConfig.AddRange(KmlUtils.GetSchemaFields(inputKmlPath));
            }
            else if (splitOutputParameter == KmlSplitOutputType.SPLIT_BY_FOLDERS)
            {
                // With splitting, the additional fields are read per folder from the input and
                // passed as SplittedAttributes.
                namedSequences = KmlUtils.GetNamedSequences(inputKmlPath);
            }
        }

        var importOptions = new KmlImportOptions()
        {
            InputFileName = inputKmlPath,
            OutputGeodatabasePath = outputPath,
            OutputDatasetBasename = outputName,
            OutputFeatureDatasetName = outputFieldName,
            OutputLayer = outputLayerPath,
            CommonAttributes = keepFieldsConfig,
            SplittedAttributes = namedSequences,
            SplitByFolders = splitOutputParameter == KmlSplitOutputType.SPLIT_BY_FOLDERS,
            KeepZCoordinate = keepZParameter,
            WithinDataframe = isExtentUsed,
            DataFrame = clipSpatialFilter,
            ImportVisiblePlacemarksOnly = importPMsParameter,
        };
        // Usage statistics are set before the import starts; the layer flag is true whenever a
        // layer path was given.
        StatisticsManager.SetValue(Name, StatisticsPropertyType.CreateOutputLayer, !string.IsNullOrEmpty(outputLayerPath));
        StatisticsManager.SetValue(Name, StatisticsPropertyType.Attributes, KmlUtils.EncodeFieldsConfig(keepFieldsConfig));
        StatisticsManager.SetValue(Name, StatisticsPropertyType.KeepAdditionalAttributes, keepAddAttrsParameter == KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.VisiblePlacemarksOnly, importPMsParameter);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.SplitByFolders, splitOutputParameter == KmlSplitOutputType.SPLIT_BY_FOLDERS);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.KeepZ, keepZParameter);
        StatisticsManager.SetValue(Name, StatisticsPropertyType.UseExtent, isExtentUsed);

        // The worker is disposed when Execute returns.
        using var reader = new KmlImportWorker(importOptions);
        // A var pattern always matches, so this only binds the import result to a name.
        if (await reader.ImportAsync(trackCancel) is var result)
        {
            // Records the feature count reported by the worker.
            StatisticsManager.SetValue(Name, StatisticsPropertyType.InputDataCount, result.FeatureCount);
            // An import of zero placemarks adds an error message and logs it, but throws nothing.
            if (result.ImportedCount == 0)
            {
                messages?.AddError(Properties.Resources.Messages_InputKmlNoPlacemarks);
                Logger.Error(Properties.Resources.Messages_InputKmlNoPlacemarks);
            }
        }
    }

    #region parameter update callbacks

    private async Task UpdateOutputFeatureClass()
    {
        if (_isInputValid)
        {
            // Only after the input has validated is the output dataset filled from the input KML.
            await LayerSourceHelpers.DispatchAsync(Name, Parameters[OUT_DATASET], Parameters[IN_KML_FILE], false, false);
        }

        var outputName = Parameters[OUT_DATASET].ValueAsText;
        if (!string.IsNullOrEmpty(outputName))
        {
            // Spaces become underscores, so "Bus Stops" becomes "Bus_Stops"; a null or empty name
            // is written back unchanged.
            outputName = outputName.Replace(" ", "_");
        }

        // The cleaned name is written back and the value is then refreshed through its ValueAsText
        // and DisplayValue properties.
        await Parameters[OUT_DATASET].SetAsText(outputName);
        Parameters[OUT_DATASET].SetValueFromText(PropertyNames2.Parameter.ValueAsText);
        Parameters[OUT_DATASET].SetValueFromText(PropertyNames2.Parameter.DisplayValue);
    }

    private Task UpdateOutputLayer()
    {
        var param = Parameters[OUT_LAYER];
        // The layer output is only enabled while an active map view has a map, the same rule used
        // when it was constructed.
        param.Enabled = MapView.Active?.Map != null;

        return Task.CompletedTask;
    }

    #endregion

    #region loads and saves parameter state

    public override void SaveParametersState()
    {
        // KEEP Z
        var keepZParameter = (EnumValueParameter<KeepZType>)Parameters[KEEP_Z];
        // Each option is saved as a bool that is true only for its non-default choice.
        IncludeZCoordinate = keepZParameter.Value == KeepZType.KEEP_Z;
        // IMPORT PLACEMARKS
        var importPlacemarksParameter = (EnumValueParameter<KmlImportPlacemarksType>)Parameters[IMPORT_PMS];
        ImportVisiblePlacemarksOnly = importPlacemarksParameter.Value == KmlImportPlacemarksType.VISIBLE_PLACEMARKS_ONLY;
        // SPLIT OUTPUT
        var splitOutputParameter = (EnumValueParameter<KmlSplitOutputType>)Parameters[SPLIT_OUTPUT];
        SplitOutputByFolders = splitOutputParameter.Value == KmlSplitOutputType.SPLIT_BY_FOLDERS;
        // ATTRIBUTES CONFIG
        if (Attributes == null)
        {
            // Attributes is created on first save so the statements below can write into it.
            Attributes = new AttributesConfig();
        }

        var fixedFieldNames = ((EnumChoiceParameter<KmlFixedParameterType>)Parameters[FIXED_PARAMETERS]).DisplayNames;
        // The assignment inside the condition sets AddName to whether NAME is selected; the stored
        // field name only changes when it is selected, so a deselected attribute keeps its last
        // name.
        if (Attributes.AddName = fixedFieldNames.TryGetValue(KmlFixedParameterType.NAME, out var nameFieldName))
        {
            Attributes.NameFieldName = nameFieldName;
        }
        if (Attributes.AddDescription = fixedFieldNames.TryGetValue(KmlFixedParameterType.DESCRIPTION, out var descriptionFieldName))
        {
            Attributes.DescriptionFieldName = descriptionFieldName;
        }

        // ADD ADDITIONAL ATTRIBUTES
        var keepAddAttrsParameter = (EnumValueParameter<KmlAddAdditionalAttributesType>)Parameters[KEEP_ADD_ATTRS];
        // Saves whether additional KML attributes are added.
        Attributes.AddAdditionalAttributes = keepAddAttrsParameter.Value == KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES;
    }

    /// <summary>
    /// Restores the three option parameters from the saved bools, then the attribute choices when
    /// Attributes exists.
    /// </summary>
    public override void LoadParametersState()
    {
        // KEEP Z
        ((EnumValueParameter<KeepZType>)Parameters[KEEP_Z]).Value = IncludeZCoordinate ? KeepZType.KEEP_Z : KeepZType.DONT_KEEP_Z;
        // IMPORT PLACEMARKS
        ((EnumValueParameter<KmlImportPlacemarksType>)Parameters[IMPORT_PMS]).Value = ImportVisiblePlacemarksOnly ? KmlImportPlacemarksType.VISIBLE_PLACEMARKS_ONLY : KmlImportPlacemarksType.ALL_PLACEMARKS;
        // SPLIT OUTPUT
        ((EnumValueParameter<KmlSplitOutputType>)Parameters[SPLIT_OUTPUT]).Value = SplitOutputByFolders ? KmlSplitOutputType.SPLIT_BY_FOLDERS : KmlSplitOutputType.DONT_SPLIT;
        // ATTRIBUTES CONFIG

        if (Attributes == null)
        {
            // Without saved attributes, the fixed-attribute selection and the
            // additional-attributes option keep their current values.
            return;
        }

        var fixedAttributesParameter = (EnumChoiceParameter<KmlFixedParameterType>)Parameters[FIXED_PARAMETERS];
        var fixedParams = fixedAttributesParameter.Descriptions;
        var values = new Dictionary<KmlFixedParameterType, string>
        {
            {
                KmlFixedParameterType.NAME,
                Attributes.NameFieldName
            },
            {
                KmlFixedParameterType.DESCRIPTION,
                Attributes.DescriptionFieldName
            },
        };
        // Both saved names become the defaults in Descriptions, which ConstructParameters filled
        // for every enum value.
        foreach (var param in values)
        {
            fixedParams[param.Key].DefaultFieldName = param.Value;
        }
        // Display names are set for both attributes, including one that is not selected.
        fixedAttributesParameter.DisplayNames = values;

        var selected = new Dictionary<KmlFixedParameterType, bool>
        {
            {
                KmlFixedParameterType.NAME,
                Attributes.AddName
            },
            {
                KmlFixedParameterType.DESCRIPTION,
                Attributes.AddDescription
            },
        };
        // Selection is rebuilt from the saved flags; for example AddName true and AddDescription
        // false selects only NAME.
        fixedAttributesParameter.Keys = selected.Where(p => p.Value).Select(p => p.Key);

        // ADD ADDITIONAL ATTRIBUTES
        ((EnumValueParameter<KmlAddAdditionalAttributesType>)Parameters[KEEP_ADD_ATTRS]).Value = Attributes.AddAdditionalAttributes ? KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES : KmlAddAdditionalAttributesType.DONT_ADD_ADDITIONAL_ATTRIBUTES;
    }

    #endregion

    /// <summary>
    /// Returns the error text only for a non-empty output whose workspace exists neither as a
    /// directory nor as a file; otherwise it returns an empty string.
    /// </summary>
    private static string ValidateOutputDataset(IParameterCollection parameters)
        => parameters[OUT_DATASET] is OutputFeatureClassParameter output && !output.IsEmpty2
           && !(System.IO.Directory.Exists(output.Workspace) || System.IO.File.Exists(output.Workspace))
            ? Properties.Resources.InvalidOutputFeatureClass
            : string.Empty;

    #region part of ui model

    /// <summary>
    /// Saved form of the fixed-attribute choices and the additional-attributes flag, written by
    /// SaveParametersState and read by LoadParametersState.
    /// </summary>
    public sealed class AttributesConfig
    {
        [CustomizableProperty(true)]
        public bool AddName { get; set; }
        [CustomizableProperty("Name")]
        public string NameFieldName { get; set; }
        [CustomizableProperty(true)]
        public bool AddDescription { get; set; }
        [CustomizableProperty("Descr")]
        public string DescriptionFieldName { get; set; }
        [CustomizableProperty(false)]
        public bool AddAdditionalAttributes { get; set; }
    }

    #endregion
}
