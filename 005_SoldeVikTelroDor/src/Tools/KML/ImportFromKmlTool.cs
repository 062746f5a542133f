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

[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
public sealed class ImportFromKmlTool : ToolBase
{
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

    private bool _isInputValid;

    #region validation of output fields

    public static Task<IEnumerable<FieldValidation>> ValidateAsync(IReadOnlyList<FieldDescriptor> fields, FieldTypeProfile validateDatastoreInfo, int existingFieldsCount)
    {
        return QueuedTask.Run(() =>
        {
            return FieldsHelper.ValidateFieldsForCreation(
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
        var owner = DatasetKinds.Point | DatasetKinds.Polyline | DatasetKinds.Polygon;

        // INPUT KML
        var inputKmlParameter = new SourceItemList(
            Name,
            IN_KML_FILE,
            new DatasetOptions
            {
                DatasetType = XtDatasetType.File,
                FileFilters = new List<IFileFilter>(new IFileFilter[] { new FileFilter(ToolResources.fmts_KML, [".kml", ".kmz"]) }),
            },
            ParameterType.Required,
            false);

        // OUTPUT DATASET
        var outputDatasetParameter = new OutputFeatureClassParameter(Name, OUT_DATASET, ParameterType.Required);
        outputDatasetParameter.AddHostParameter(inputKmlParameter);
        outputDatasetParameter.AddUpdateHandler(UpdateOutputFeatureClass);

        // OUTPUT LAYER
        var outputLayerParameter = new OutputFileParameter(Name, OUT_LAYER, ParameterType.Optional, ParameterDirection.Output)
        {
            CheckFileExists = false,
            DefaultExtension = "lyrx",
            Enabled = MapView.Active?.Map != null,
        };
        outputLayerParameter.SetFileFilter(ToolResources.fmts_LYRX, ["lyrx"]);
        outputLayerParameter.AddHostParameter(inputKmlParameter);
        outputLayerParameter.AddUpdateHandler(UpdateOutputLayer);

        // FIXED ATTRIBUTES
        var fixedParameters = EnumHelper.GetValues<KmlFixedParameterType>()
            .ToDictionary(parameter => parameter, parameter => new ParameterDescription
            {
                Name = ReflectionNameHelper.GetEnumDisplayName(parameter),
                Alias = ReflectionNameHelper.GetEnumDescription(parameter),
                Value = ParametersDefaultFieldNames.GetValueOrDefault(parameter),
                FieldType = FieldType.String,
                EditingType = XtParameterEditingType.New,
            });
        var fixedAttributesParameter = new EnumChoiceParameter<KmlFixedParameterType>(Name, FIXED_PARAMETERS, ParameterType.Optional, fixedParameters, null);
        fixedAttributesParameter.ReservedFieldNames = FeatureFieldKind.AllKinds
            .Where(f => (f.Owner & owner) == owner)
            .Select(f => f.Name)
            .ToList();
        fixedAttributesParameter.Values = EnumHelper.GetValues<KmlFixedParameterType>().ToArray();
        fixedAttributesParameter.Keys = fixedAttributesParameter.Values;
        fixedAttributesParameter.AddHostParameter(outputDatasetParameter);

        // ADDITIONAL OPTIONS
        var keepAdditionalAttributesParameter = new EnumValueParameter<KmlAddAdditionalAttributesType>(Name, KEEP_ADD_ATTRS, ParameterType.Optional, ParameterDirection.Input, null)
        {
            Value = KmlAddAdditionalAttributesType.DONT_ADD_ADDITIONAL_ATTRIBUTES,
        };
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
        var extentParameter = new EnvelopeParameter(Name, EXTENT_OF_INPUT, ParameterType.Optional, ParameterDirection.Input);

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
        await Task.Yield();

        switch (param.Name)
        {
            case IN_KML_FILE:
                {
                    var inputKmlParameter = (SourceItemList)param;
                    if (!inputKmlParameter.IsEmpty && !result.HasErrors)
                    {
                        var inputKmlPath = inputKmlParameter.Value.ToString();
                        try
                        {
                            using var kmlSource = KmlSource.Open(inputKmlPath, true);
                        }
                        catch
                        {
                            result.AddError(ToolResources.Messages_InvalidInputKml, ErrorSeverity.High);
                        }
                    }

                    _isInputValid = !result.HasErrors;
                    break;
                }
            case OUT_DATASET:
                {
                    result.AddError(ValidateOutputDataset(Parameters), ErrorSeverity.High);
                    break;
                }
            case FIXED_PARAMETERS:
                {
                    var fixedAttributesParameter = (EnumChoiceParameter<KmlFixedParameterType>)param;
                    var fieldNames = fixedAttributesParameter.DisplayNames;
                    if (fieldNames != null && fieldNames.Count != 0)
                    {
                        var outputDatasetParameter = (OutputFeatureClassParameter)Parameters[OUT_DATASET];
                        if (!outputDatasetParameter.IsEmpty2)
                        {
                            var datastoreInfo = DatastoreUtils.GetDatastoreInfo(outputDatasetParameter.Workspace);
                            if (datastoreInfo != null)
                            {
                                result = ParameterValidator.CreateFieldCollection<KmlFixedParameterType>(fixedAttributesParameter, datastoreInfo, null, ValidationDatasetType.FeatureClass, null);
                            }
                        }
                    }
                    break;
                }
            case EXTENT_OF_INPUT:
                {
                    var envelope = (param as EnvelopeParameter)?.Extent;
                    var tolerance = envelope?.SpatialReference?.XYTolerance ?? 1e-10;
                    if (envelope != null
                        && (envelope.IsEmpty || envelope.Width < tolerance || envelope.Height < tolerance))
                    {
                        result.AddError(ErrorMessages.NonEmptyEnvelopeRequired, ErrorSeverity.High);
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
        var inputKmlPath = inputKmlParameter.Value.ToString();
        var outputDatasetParameter = (OutputFeatureClassParameter)parameters[OUT_DATASET];
        var outputPath = outputDatasetParameter.Path;
        var outputName = outputDatasetParameter.DatasetName;
        var outputFieldName = outputDatasetParameter.FieldName;
        await QueuedTask.Run(() => outputDatasetParameter.PrepareOutput(Name));

        var outputLayerPath = ((OutputFileParameter)parameters[OUT_LAYER]).ValueAsText;
        var keepZParameter = ((EnumValueParameter<KeepZType>)parameters[KEEP_Z]).Value == KeepZType.KEEP_Z;
        var importPMsParameter = ((EnumValueParameter<KmlImportPlacemarksType>)parameters[IMPORT_PMS]).Value == KmlImportPlacemarksType.VISIBLE_PLACEMARKS_ONLY;

        var extent = ((EnvelopeParameter)parameters[EXTENT_OF_INPUT]).Value;
        var clipSpatialFilter = extent == null ? null : EnvelopeExtractor.ToNative<Envelope>(extent);
        var isExtentUsed = !clipSpatialFilter.IsNullOrEmpty();

        var keepFieldsConfig = new List<KmlFieldSpec>();
        var fixedFieldNames = ((EnumChoiceParameter<KmlFixedParameterType>)parameters[FIXED_PARAMETERS]).DisplayNames;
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

        IDictionary<string, List<KmlFieldSpec>> namedSequences = null;
        if (keepAddAttrsParameter == KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES)
        {
            if (splitOutputParameter == KmlSplitOutputType.DONT_SPLIT)
            {
                keepFieldsConfig.Add(XtFields.KmlPathParameter(inputKmlPath));
            }
            else if (splitOutputParameter == KmlSplitOutputType.SPLIT_BY_FOLDERS)
            {
                namedSequences = KmlUtils.GetNamedSequences(inputKmlPath);
            }
        }

        var importOptions = new KmlImportOptions()
        {
            InputKmlPath = inputKmlPath,
            OutputPath = outputPath,
            OutputName = outputName,
            OutputFieldName = outputFieldName,
            OutputLayerPath = outputLayerPath,
            OverwriteOutput = false,
            KeepFieldsConfig = keepFieldsConfig,
            NamedSequences = namedSequences,
            HasSubFolders = splitOutputParameter == KmlSplitOutputType.SPLIT_BY_FOLDERS,
            IncludeZ = keepZParameter,
            UseSpatialFilter = isExtentUsed,
            SpatialFilter = clipSpatialFilter,
            VisiblePlacemarksOnly = importPMsParameter,
        };
        ToolStatistics.SetFurtherParameter(Name, StatisticsPropertyType.CreateOutputLayer, !string.IsNullOrEmpty(outputLayerPath));
        ToolStatistics.SetFurtherParameter(Name, StatisticsPropertyType.Attributes, KmlUtils.EncodeFieldsConfig(keepFieldsConfig));
        ToolStatistics.SetFurtherParameter(Name, StatisticsPropertyType.KeepAdditionalAttributes, keepAddAttrsParameter == KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES);
        ToolStatistics.SetFurtherParameter(Name, StatisticsPropertyType.VisiblePlacemarksOnly, importPMsParameter);
        ToolStatistics.SetFurtherParameter(Name, StatisticsPropertyType.SplitByFolders, splitOutputParameter == KmlSplitOutputType.SPLIT_BY_FOLDERS);
        ToolStatistics.SetFurtherParameter(Name, StatisticsPropertyType.KeepZ, keepZParameter);
        ToolStatistics.SetFurtherParameter(Name, StatisticsPropertyType.UseExtent, isExtentUsed);

        using var reader = new KmlImportWorker(importOptions);
        if (await reader.ImportAsync(trackCancel) is var result)
        {
            ToolStatistics.SetFurtherParameter(Name, StatisticsPropertyType.InputDataCount, result.FeatureCount);
            if (result.ImportedCount == 0)
            {
                messages?.AddError(ToolResources.Messages_InputKmlNoPlacemarks);
                Logger.Error(ToolResources.Messages_InputKmlNoPlacemarks);
            }
        }
    }

    #region parameter update callbacks

    private async Task UpdateOutputFeatureClass()
    {
        if (_isInputValid)
        {
            await ParameterUtils.SetDefaultOutputAsync(Name, Parameters[OUT_DATASET], Parameters[IN_KML_FILE], false, false);
        }

        var outputName = Parameters[OUT_DATASET].ValueAsText;
        if (!string.IsNullOrEmpty(outputName))
        {
            outputName = outputName.Replace(" ", "_");
        }

        await Parameters[OUT_DATASET].SetValueAsync(outputName);
        Parameters[OUT_DATASET].RaisePropertyChanged(PropertyNames2.Parameter.ValueAsText);
        Parameters[OUT_DATASET].RaisePropertyChanged(PropertyNames2.Parameter.DisplayValue);
    }

    private Task UpdateOutputLayer()
    {
        var param = Parameters[OUT_LAYER];
        param.Enabled = MapView.Active?.Map != null;

        return Task.CompletedTask;
    }

    #endregion

    #region loads and saves parameter state

    public override void SaveParametersState()
    {
        // KEEP Z
        var keepZParameter = (EnumValueParameter<KeepZType>)Parameters[KEEP_Z];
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
            Attributes = new AttributesConfig();
        }

        var fixedFieldNames = ((EnumChoiceParameter<KmlFixedParameterType>)Parameters[FIXED_PARAMETERS]).DisplayNames;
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
        Attributes.AddAdditionalAttributes = keepAddAttrsParameter.Value == KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES;
    }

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
        foreach (var param in values)
        {
            fixedParams[param.Key].Value = param.Value;
        }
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
        fixedAttributesParameter.Keys = selected.Where(p => p.Value).Select(p => p.Key);

        // ADD ADDITIONAL ATTRIBUTES
        ((EnumValueParameter<KmlAddAdditionalAttributesType>)Parameters[KEEP_ADD_ATTRS]).Value = Attributes.AddAdditionalAttributes ? KmlAddAdditionalAttributesType.ADD_ADDITIONAL_ATTRIBUTES : KmlAddAdditionalAttributesType.DONT_ADD_ADDITIONAL_ATTRIBUTES;
    }

    #endregion

    private static string ValidateOutputDataset(IParameterCollection parameters)
        => FileSystemUtils.CreatePath(TmpOutFC, Convert.ToString(parameters[OUT_DATASET].Value));

    #region part of ui model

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
