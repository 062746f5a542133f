using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.PluginDatastore;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Tools.GPX.Import
{
    public sealed class ImportFromGpxTool : ToolBase
    {
        // Field Name Defaults
        private readonly Dictionary<GPXAttributeTypes, string> gpxAttributeDefaultFieldNames = new Dictionary<GPXAttributeTypes, string>
        {
            { GPXAttributeTypes.Name, Core.Label.NAME },
            { GPXAttributeTypes.Descr, Core.Label.DESCRIPTION },
            { GPXAttributeTypes.Comment, Core.Label.COMMENT },
            { GPXAttributeTypes.Symbol, Core.Label.SYMBOL },
            { GPXAttributeTypes.Time, Core.Label.TIMESTAMP },
            { GPXAttributeTypes.Elevation, Core.Label.ELEVATION }
        };
        private readonly Dictionary<GPXGeometryTypes, string> gpxGeometryDefaultFieldNames = new Dictionary<GPXGeometryTypes, string>
        {
            {GPXGeometryTypes.WAYPOINT, Core.Label.WAYPOINT},
            {GPXGeometryTypes.ROUTEPOINT, Core.Label.ROUTEPOINT},
            {GPXGeometryTypes.ROUTE, Core.Label.ROUTE},
            {GPXGeometryTypes.TRACKPOINT, Core.Label.TRACKPOINT},
            {GPXGeometryTypes.TRACK, Core.Label.TRACK}
        };

        #region ToolBase Members

        /// <summary>
        /// Constructs the parameters for the tool
        /// </summary>
        /// <returns></returns>
        public override IParameterCollection ConstructParameters()
        {
            // Parameter: Input File
            var fileOptions = new DatasetOptions
            {
                DatasetType = XtDatasetType.File,
                Filters = new[] { new FileTypeFilter(GeometryUtilities.FILE_GPX_FILTER_NAME, new[] { GeometryUtilities.FILE_GPX_EXTENSION }) }
            };
            var inputFileParameter = new SourceItemList(Name, Label.PARAMETER_GPX_NAME, fileOptions, ParameterType.Required, false);

            // Parameter FileStorage
            var storageOptions = new DatasetOptions { DatasetType = XtDatasetType.Container };
            var outputStorageParameter = new SourceItemList(Name, Label.PARAMETER_OUTPUT_STORAGE_NAME, storageOptions, ParameterType.Required, false);

            // Ensure correct result data when dynamic changes are made
            ParameterHelper.AddDependency(outputStorageParameter, inputFileParameter);
            ParameterHelper.AddParameterChanged(outputStorageParameter, UpdateOutputStorage);


            // Parameter: Geometry Types
            var geometryTypeDescriptions = EnumHelper.GetValues<GPXGeometryTypes>().ToDictionary(
                parameter => parameter,
                parameter => new ParameterDescription
                {
                    DisplayName = parameter.GetEnumDisplayName(),
                    DisplayDescription = parameter.GetEnumDescription(),
                    DefaultValue = gpxGeometryDefaultFieldNames[parameter],
                    FieldType = FieldType.String,
                    EditingType = XtParameterEditingType.New
                });
            var geometryTypesParameter = new EnumChoiceParameter<GPXGeometryTypes>(Name, Label.PARAMETER_GEOMETRY_TYPES_NAME, ParameterType.Required, geometryTypeDescriptions, null);
            var geometryKinds = DatasetKinds.Geometry;
            geometryTypesParameter.FieldKinds = FeatureFieldKind.AllKinds
                .Where(f => (f.DatasetKinds & geometryKinds) == geometryKinds)
                .Select(f => f.Name)
                .ToList();
            geometryTypesParameter.Keys = EnumHelper.GetValues<GPXGeometryTypes>().ToArray();

            // Ensure correct result data when dynamic changes are made
            ParameterHelper.AddDependency(geometryTypesParameter, inputFileParameter);
            ParameterHelper.AddDependency(geometryTypesParameter, outputStorageParameter);
            ParameterHelper.AddParameterChanged(geometryTypesParameter, UpdateFeatureClassName);


            //
            // Parameter: Attributes
            var attributeTypeDescriptions = EnumHelper.GetValues<GPXAttributeTypes>().ToDictionary(
                parameter => parameter,
                parameter => new ParameterDescription
                {
                    DisplayName = parameter.GetEnumDisplayName(),
                    DisplayDescription = parameter.GetEnumDescription(),
                    DefaultValue = gpxAttributeDefaultFieldNames[parameter],
                    FieldType = FieldType.String,
                    EditingType = XtParameterEditingType.New
                });
            var attributeTypesParameter = new EnumChoiceParameter<GPXAttributeTypes>(Name, Label.PARAMETER_ATTRIBUTE_TYPES_NAME, ParameterType.Optional, attributeTypeDescriptions, null);
            var attributeKinds = DatasetKinds.Geometry;
            attributeTypesParameter.FieldKinds = FeatureFieldKind.AllKinds
                .Where(f => (f.DatasetKinds & attributeKinds) == attributeKinds)
                .Select(f => f.Name)
                .ToList();
            attributeTypesParameter.Keys = EnumHelper.GetValues<GPXAttributeTypes>().ToArray();

            // Ensure correct result data when dynamic changes are made
            ParameterHelper.AddDependency(attributeTypesParameter, geometryTypesParameter);
            ParameterHelper.AddDependency(attributeTypesParameter, outputStorageParameter);
            ParameterHelper.AddParameterChanged(attributeTypesParameter, UpdateOutputFeatureLayer);


            //
            // Parameter: Keep Additional Attributes
            var keepAttributesParameter = new BooleanParameter(Name, Label.PARAMETER_KEEP_ADDITIONAL_ATTRIBUTES_NAME, ParameterType.Optional, ParameterDirection.Input);


            //
            // Parameter: Spatial Reference
            var spatialReferenceParameter = new SpatialReferenceParameter(Name, Label.PARAMETER_COORD_SYS_NAME, ParameterType.Optional, ParameterDirection.Input);

            // Ensure correct result data when dynamic changes are made
            ParameterHelper.AddDependency(spatialReferenceParameter, outputStorageParameter);
            ParameterHelper.AddParameterChanged(spatialReferenceParameter, UpdateSpatialReferenceParameter);

            //
            // Parameter: Timezone
            var timeZoneList = new DictionaryParameter(Name, Label.PARAMETER_TIMEZONE_NAME, ParameterType.Optional, ParameterDirection.Input);
            foreach (var tz in TimeZoneInfo.GetSystemTimeZones())
            {
                timeZoneList.Add(tz.Id, tz.DisplayName);
            }
            timeZoneList.Value = TimeZoneInfo.Local.Id;

            return new NamedItemCollection { inputFileParameter, outputStorageParameter, geometryTypesParameter, attributeTypesParameter, keepAttributesParameter, spatialReferenceParameter, timeZoneList };
        }

        private async Task UpdateOutputStorage()
        {
            if (!XtSingleton<BehaviorSettings>.Instance.UseDefaultOutputStorage)
            {
                return;
            }

            var outputStorageParameter = Parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME];
            if (outputStorageParameter.IsChanged)
            {
                return;
            }

            var defaultOutputStorage = OutputStorageHelper.GetDefaultOutputStorage();
            await outputStorageParameter.SetValueAsTextAsync(defaultOutputStorage);
            outputStorageParameter.NotifyPropertyChanged(PropertyNames2.Parameter.ValueAsText);
            outputStorageParameter.NotifyPropertyChanged(PropertyNames2.Parameter.DisplayValue);
        }

        private async Task UpdateFeatureClassName()
        {
            var inputFileParameter = (SourceItemList)Parameters[Label.PARAMETER_GPX_NAME];
            var outputStorageParameter = (SourceItemList)Parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME];
            var allGeometryTypesParameter = (EnumChoiceParameter<GPXGeometryTypes>)Parameters[Label.PARAMETER_GEOMETRY_TYPES_NAME];

            var filePath = inputFileParameter.DataSource?.Path;
            if (string.IsNullOrEmpty(filePath))
            {
                allGeometryTypesParameter.Keys = gpxGeometryDefaultFieldNames.Keys;
                return;
            }

            GPXHelper.CheckFile(filePath);

            // Ensure list with all geometry types
            allGeometryTypesParameter.Keys = await QueuedTask.Run(() =>
            {
                var geometryTypes = new List<GPXGeometryTypes>();
                using (var pluginDatastore = PluginDatastoreFactory.GetDatastore(filePath))
                {
                    foreach (var tableName in pluginDatastore.GetTableNames().Reverse())
                    {
                        var typeName = tableName.Split('_', StringSplitOptions.None).Last().ToUpper();
                        geometryTypes.Add((GPXGeometryTypes)Enum.Parse(typeof(GPXGeometryTypes), typeName));
                    }
                }

                return geometryTypes;
            });

            var outputDatastore = outputStorageParameter.DataSource is DatastoreSource outputStorage ? outputStorage.OpenDatastore() : null;
            allGeometryTypesParameter.Descriptions = await GPXHelper.GetGeometryTypeDescriptionsAsync(Name, outputDatastore, filePath, allGeometryTypesParameter, gpxGeometryDefaultFieldNames);
        }

        private Task UpdateOutputFeatureLayer()
        {
            var geometryTypesParameter = (EnumChoiceParameter<GPXGeometryTypes>)Parameters[Label.PARAMETER_GEOMETRY_TYPES_NAME];
            var attributeFieldNameParameter = (EnumChoiceParameter<GPXAttributeTypes>)Parameters[Label.PARAMETER_ATTRIBUTE_TYPES_NAME];
            var geometryTypes = geometryTypesParameter.Keys;

            if (geometryTypes.Any() &&
                !geometryTypes.Contains(GPXGeometryTypes.WAYPOINT) &&
                !geometryTypes.Contains(GPXGeometryTypes.ROUTEPOINT) &&
                !geometryTypes.Contains(GPXGeometryTypes.TRACKPOINT))
            {
                attributeFieldNameParameter.Keys = new List<GPXAttributeTypes>
                {
                    GPXAttributeTypes.Name,
                    GPXAttributeTypes.Descr,
                    GPXAttributeTypes.Comment
                };
            }
            else
            {
                attributeFieldNameParameter.Keys = gpxAttributeDefaultFieldNames.Keys;
            }

            return Task.CompletedTask;
        }

        private async Task UpdateSpatialReferenceParameter()
        {
            var outputStorageParameter = (SourceItemList)Parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME];
            var spatialReferenceParameter = (SpatialReferenceParameter)Parameters[Label.PARAMETER_COORD_SYS_NAME];

            if (outputStorageParameter.DataSource is DatastoreSource outputStorage)
            {
                var featureDatsetDef = outputStorage.FeatureDatasetDefinition;
                var spatialReference = await QueuedTask.Run(() => featureDatsetDef?.GetSpatialReference());
                if (spatialReference is not null)
                {
                    spatialReferenceParameter.SpatialReference = spatialReference.ToXtSpatialReference();
                    spatialReferenceParameter.Enabled = false;
                    return;
                }
            }

            spatialReferenceParameter.Enabled = true;
        }

        /// <summary>
        /// Executes the tool logic.
        /// </summary>
        /// <param name="parameters">List of parameters needed to run the process.</param>
        /// <param name="trackCancel">Used to check cancellation from hosting application (ArcGIS Pro).</param>
        /// <param name="options">The environment options setting.</param>
        /// <param name="messages">The xt tool messages output.</param>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            // Inputs
            var inputFileParameter = (SourceItemList)parameters[Label.PARAMETER_GPX_NAME];
            var inputFilePath = inputFileParameter.DataSource.Path;
            var outputStorageParameter = (SourceItemList)parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME];
            var outputStoragePath = outputStorageParameter.DataSource.Path;

            await QueuedTask.Run(() => outputStorageParameter.StoreValue(Name));

            var geometryTypeParameter = (EnumChoiceParameter<GPXGeometryTypes>)Parameters[Label.PARAMETER_GEOMETRY_TYPES_NAME];
            var fieldNames = ((EnumChoiceParameter<GPXAttributeTypes>)Parameters[Label.PARAMETER_ATTRIBUTE_TYPES_NAME]).DisplayNames;
            ToolStatistics.SetProperty(Name, StatisticsPropertyType.Attributes, fieldNames.Count);
            var keepAttributesParameter = (BooleanParameter)Parameters[Label.PARAMETER_KEEP_ADDITIONAL_ATTRIBUTES_NAME];

            var xtSpatialReference = ((SpatialReferenceParameter)Parameters[Label.PARAMETER_COORD_SYS_NAME]).Value;
            var spatialReference = xtSpatialReference?.ToNative<ArcGIS.Core.Geometry.SpatialReference>();

            var timeZoneParameter = (DictionaryParameter)Parameters[Label.PARAMETER_TIMEZONE_NAME];
            var selectedTimeZoneId = timeZoneParameter.Value;
            var timeZone = timeZoneParameter.HasValue
                ? TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(tz => tz.Id == selectedTimeZoneId)
                : null;

            ToolStatistics.SetProperty(Name, StatisticsPropertyType.KeepAdditionalAttributes, keepAttributesParameter.Value);

            var readOptions = new GpxReadOptions
            {
                InputPath = inputFilePath,
                OutputStorage = outputStoragePath,
                GeometryTypes = geometryTypeParameter.DisplayNames,
                Attributes = fieldNames,
                KeepAdditionalAttributes = keepAttributesParameter.Value,
                SpatialReference = spatialReference,
                TimeZone = timeZone ?? TimeZoneInfo.Local
            };

            // Resulting data
            var dataCount = await new GpxImporter(readOptions).ImportAsync(trackCancel);
            ToolStatistics.SetProperty(Name, StatisticsPropertyType.InputDataCount, dataCount);
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            await Task.Yield();

            switch (param.Name)
            {
                case Label.PARAMETER_GPX_NAME:
                    ValidateGpx(result, (SourceItemList)Parameters[Label.PARAMETER_GPX_NAME]);
                    break;
                case Label.PARAMETER_GEOMETRY_TYPES_NAME:
                    var geometryTypes = (EnumChoiceParameter<GPXGeometryTypes>)Parameters[Label.PARAMETER_GEOMETRY_TYPES_NAME];
                    if (((SourceItemList)Parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME]).DataSource is DatastoreSource outputStorage)
                    {
                        var geometryList = geometryTypes.DisplayNames;
                        var datastore = outputStorage.OpenDatastore();
                        if (geometryList.Count > 0 && datastore is not null)
                        {
                            return ParameterValidator.CreateDatastoreResult<GPXGeometryTypes>(datastore, geometryTypes);
                        }
                    }
                    return ParameterValidator.GroupDuplicateNames<GPXGeometryTypes>(geometryTypes, false);
                case Label.PARAMETER_ATTRIBUTE_TYPES_NAME:
                    var attributeTypes = (EnumChoiceParameter<GPXAttributeTypes>)Parameters[Label.PARAMETER_ATTRIBUTE_TYPES_NAME];
                    var fieldNames = attributeTypes.DisplayNames;
                    if (fieldNames != null && fieldNames.Count != 0)
                    {
                        var outputSource = ((SourceItemList)Parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME]).DataSource;
                        if (outputSource is not null and not FailedDataSource)
                        {
                            var outputDatastore = outputSource.OpenDatastore();
                            var fieldTypeProfile = outputDatastore is null ? null : outputDatastore.GetFieldTypeProfile();
                            if (fieldTypeProfile != null)
                            {
                                result = ParameterValidator.CreateFieldCollection<GPXAttributeTypes>(attributeTypes, fieldTypeProfile, null, ValidationDatasetType.FeatureClass, null);
                            }
                        }
                    }
                    break;
            }

            return result;
        }


        private static void ValidateGpx(IMessageLog result, SourceItemList fileParameter)
        {
            if (fileParameter.IsEmpty) return;
            if (result.HasErrors) return;
            var filePath = fileParameter.ValueAsText;
            if (!File.Exists(filePath))
            {
                result.AddError(Resources.Validation_InvalidGpxFile, ErrorSeverity.High);
                return;
            }
            if (!GeometryUtilities.GPXValidation(ServiceLocator.Current, filePath, out IGpxSource gpxSource))
            {
                result.AddError(Resources.Validation_InvalidGpxFile, ErrorSeverity.High);
                return;
            }
            if (!gpxSource.FeatureTypes.Any())
            {
                result.AddError(Resources.Validation_GPXDoesNotContainGeometry, ErrorSeverity.High);
            }
        }

        #endregion
    }
}
