/*
 * Imports a GPX file into a chosen storage container as a geoprocessing tool. ConstructParameters
 * builds seven parameters and links them through host parameters and update handlers. When the
 * input file or the output storage changes, the handlers refresh the default storage, the
 * geometry-type keys and descriptions, the attribute keys on offer and the spatial reference.
 * Execute reads the parameter values, records statistics, packs the values into GpxReadOptions and
 * passes them to GpxImporter. ValidateParameterInternal dispatches on the parameter name to a file
 * check, a datastore naming check or a field collection check.
 */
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
    /// <summary>
    /// Every handler, Execute and the validator look parameters up by their Label constant, so a
    /// name given in ConstructParameters must match the one used in those lookups.
    /// </summary>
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
        /// <summary>
        /// The values of both maps become the DefaultFieldName of each enum description, and their
        /// Keys are the complete key sets handlers fall back to; the indexer throws
        /// KeyNotFoundException for an enum value missing from a map.
        /// </summary>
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
                FileFilters = new[] { new FileSelectionFilter(Properties.Resources.GpxFileFilter, ".gpx") }
            };
            // Required input limited to files matching the .gpx filter; it is the host of the
            // output storage and geometry type parameters below.
            var inputFileParameter = new SourceItemList(Name, Label.PARAMETER_GPX_NAME, fileOptions, ParameterType.Required, false);

            // Parameter FileStorage
            var storageOptions = new DatasetOptions { DatasetType = XtDatasetType.Container };
            var outputStorageParameter = new SourceItemList(Name, Label.PARAMETER_OUTPUT_STORAGE_NAME, storageOptions, ParameterType.Required, false);

            // Ensure correct result data when dynamic changes are made
            outputStorageParameter.AddHostParameter(inputFileParameter);
            // Registered after the input file is made a host, so UpdateOutputStorage runs when a
            // GPX file is picked.
            outputStorageParameter.AddUpdateHandler(UpdateOutputStorage);


            // Parameter: Geometry Types
            var geometryTypeDescriptions = EnumHelper.GetValues<GPXGeometryTypes>().ToDictionary(
                parameter => parameter,
                parameter => new ParameterDescription
                {
                    DisplayName = ReflectionNameHelper.GetEnumDisplayName(parameter),
                    Description = ReflectionNameHelper.GetEnumDescription(parameter),
                    DefaultFieldName = gpxGeometryDefaultFieldNames[parameter],
                    FieldType = Objects.Data.FieldType.String,
                    EditingTypes = XtParameterEditingType.New
                });
            // The second argument of ToDictionary builds one description per enum value, carrying
            // its display name, description and default field name.
            var geometryTypesParameter = new EnumChoiceParameter<GPXGeometryTypes>(Name, Label.PARAMETER_GEOMETRY_TYPES_NAME, ParameterType.Required, geometryTypeDescriptions, null);
            var geometryKinds = DatasetKinds.PointDataset | DatasetKinds.PolylineDataset | DatasetKinds.PolygonDataset;
            // The mask test keeps a field kind only if its Scope has all three bits; a kind scoped
            // to Point|Polyline only gives (Scope & geometryKinds) != geometryKinds and is
            // dropped.
            geometryTypesParameter.AdditionalNames = FeatureFieldKind.AllKinds
                .Where(f => (f.Scope & geometryKinds) == geometryKinds)
                .Select(f => f.FieldName)
                .ToList();
            // Starts with every enum value as a key; UpdateFeatureClassName later narrows this to
            // the types found in the file.
            geometryTypesParameter.Keys = EnumHelper.GetValues<GPXGeometryTypes>().ToArray();

            // Ensure correct result data when dynamic changes are made
            geometryTypesParameter.AddHostParameter(inputFileParameter);
            geometryTypesParameter.AddHostParameter(outputStorageParameter);
            // Depends on both hosts because the key list comes from the file and the descriptions
            // are checked against the output datastore.
            geometryTypesParameter.AddUpdateHandler(UpdateFeatureClassName);


            //
            // Parameter: Attributes
            var attributeTypeDescriptions = EnumHelper.GetValues<GPXAttributeTypes>().ToDictionary(
                parameter => parameter,
                parameter => new ParameterDescription
                {
                    DisplayName = ReflectionNameHelper.GetEnumDisplayName(parameter),
                    Description = ReflectionNameHelper.GetEnumDescription(parameter),
                    DefaultFieldName = gpxAttributeDefaultFieldNames[parameter],
                    FieldType = Objects.Data.FieldType.String,
                    EditingTypes = XtParameterEditingType.New
                });
            // Optional, unlike the geometry types, so an import may run with no attribute fields
            // selected.
            var attributeTypesParameter = new EnumChoiceParameter<GPXAttributeTypes>(Name, Label.PARAMETER_ATTRIBUTE_TYPES_NAME, ParameterType.Optional, attributeTypeDescriptions, null);
            var attributeKinds = DatasetKinds.PointDataset | DatasetKinds.PolylineDataset | DatasetKinds.PolygonDataset;
            attributeTypesParameter.AdditionalNames = FeatureFieldKind.AllKinds
                .Where(f => (f.Scope & attributeKinds) == attributeKinds)
                .Select(f => f.FieldName)
                .ToList();
            attributeTypesParameter.Keys = EnumHelper.GetValues<GPXAttributeTypes>().ToArray();

            // Ensure correct result data when dynamic changes are made
            attributeTypesParameter.AddHostParameter(geometryTypesParameter);
            attributeTypesParameter.AddHostParameter(outputStorageParameter);
            // Hosted by the geometry types because UpdateOutputFeatureLayer chooses the attribute
            // keys from the geometry keys chosen there.
            attributeTypesParameter.AddUpdateHandler(UpdateOutputFeatureLayer);


            //
            // Parameter: Keep Additional Attributes
            var keepAttributesParameter = new BooleanParameter(Name, Label.PARAMETER_KEEP_ADDITIONAL_ATTRIBUTES_NAME, ParameterType.Optional, ParameterDirection.Input);


            //
            // Parameter: Spatial Reference
            var spatialReferenceParameter = new SpatialReferenceParameter(Name, Label.PARAMETER_COORD_SYS_NAME, ParameterType.Optional, ParameterDirection.Input);

            // Ensure correct result data when dynamic changes are made
            spatialReferenceParameter.AddHostParameter(outputStorageParameter);
            // Lets the output storage lock the coordinate system when its dataset already defines
            // one.
            spatialReferenceParameter.AddUpdateHandler(UpdateSpatialReferenceParameter);

            //
            // Parameter: Timezone
            var timeZoneList = new DictionaryParameter(Name, Label.PARAMETER_TIMEZONE_NAME, ParameterType.Optional, ParameterDirection.Input);
            foreach (var tz in TimeZoneInfo.GetSystemTimeZones())
            {
                // Keyed by the system time zone Id, which Execute later matches against
                // GetSystemTimeZones.
                timeZoneList.AddValue(tz.Id, tz.DisplayName);
            }
            // Defaults to the machine's local zone, which is also the fallback Execute uses.
            timeZoneList.Value = TimeZoneInfo.Local.Id;

            // Order of the collection is the order the parameters are presented in.
            return new NamedItemCollection { inputFileParameter, outputStorageParameter, geometryTypesParameter, attributeTypesParameter, keepAttributesParameter, spatialReferenceParameter, timeZoneList };
        }

        private async Task UpdateOutputStorage()
        {
            // Default output is generated only when the behavior setting allows it.
            if (!XtSingleton<BehaviorSettings>.Instance.GenerateDefaultOutputValue)
            {
                return;
            }

            var outputStorageParameter = Parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME];
            // A value the user has changed is never overwritten by the default.
            if (outputStorageParameter.IsChanged)
            {
                return;
            }

            // The default comes from Slot122.cork applied to the current project.
            var defaultOutputStorage = Slot122.cork(ArcGIS.Desktop.Core.Project.Current);
            // After the text is set, the value is refreshed from the text for both the ValueAsText
            // and the DisplayValue properties.
            await outputStorageParameter.SetAsText(defaultOutputStorage);
            outputStorageParameter.SetValueFromText(PropertyNames2.Parameter.ValueAsText);
            outputStorageParameter.SetValueFromText(PropertyNames2.Parameter.DisplayValue);
        }

        private async Task UpdateFeatureClassName()
        {
            var inputFileParameter = (SourceItemList)Parameters[Label.PARAMETER_GPX_NAME];
            var outputStorageParameter = (SourceItemList)Parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME];
            var allGeometryTypesParameter = (EnumChoiceParameter<GPXGeometryTypes>)Parameters[Label.PARAMETER_GEOMETRY_TYPES_NAME];

            var filePath = inputFileParameter.ValueAsText;
            // Without a file, the keys fall back to the full set of five geometry types.
            if (string.IsNullOrEmpty(filePath))
            {
                allGeometryTypesParameter.Keys = gpxGeometryDefaultFieldNames.Keys;
                return;
            }

            // The file is checked before it is opened as a plugin datastore below.
            GPXHelper.CheckFile(filePath);

            // Ensure list with all geometry types
            allGeometryTypesParameter.Keys = await QueuedTask.Run(() =>
            {
                var geometryTypes = new List<GPXGeometryTypes>();
                // Opening the datastore and reading its table names run inside QueuedTask.Run, the
                // ArcGIS Pro worker thread on which such data access is done.
                using (var pluginDatastore = GpxDatasource.CreateGpxDatastore(filePath))
                {
                    // Table names are walked in reverse order, so the keys come out in the
                    // opposite order from GetTableNames.
                    foreach (var tableName in pluginDatastore.GetTableNames().Reverse())
                    {
                        // Only the text after the last underscore is kept and upper-cased, so a
                        // name ending in "_track" becomes TRACK; a name without an underscore is
                        // used whole, and Enum.Parse throws if the text matches no
                        // GPXGeometryTypes name.
                        var typeName = tableName.Split('_', StringSplitOptions.None).Last().ToUpperInvariant();
                        geometryTypes.Add((GPXGeometryTypes)Enum.Parse(typeof(GPXGeometryTypes), typeName));
                    }
                }

                return geometryTypes;
            });

            // Descriptions are built with a null datastore when the storage entry is not a
            // DatastoreSource.
            var outputDatastore = outputStorageParameter.FirstEntry is DatastoreSource outputStorage ? outputStorage.Datastore : null;
            allGeometryTypesParameter.Descriptions = await GPXHelper.GetGeometryTypeDescriptionsAsync(Name, outputDatastore, filePath, allGeometryTypesParameter, gpxGeometryDefaultFieldNames);
        }

        private Task UpdateOutputFeatureLayer()
        {
            var geometryTypesParameter = (EnumChoiceParameter<GPXGeometryTypes>)Parameters[Label.PARAMETER_GEOMETRY_TYPES_NAME];
            var attributeFieldNameParameter = (EnumChoiceParameter<GPXAttributeTypes>)Parameters[Label.PARAMETER_ATTRIBUTE_TYPES_NAME];
            var geometryTypes = geometryTypesParameter.Keys;

            // Line-only selections get the reduced set: keys {ROUTE, TRACK} give Name, Descr and
            // Comment only, while an empty selection or any point type gives all six attributes,
            // Time and Elevation included.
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

            // No awaited work is done, so a completed task is returned to satisfy the handler
            // signature.
            return Task.CompletedTask;
        }

        private async Task UpdateSpatialReferenceParameter()
        {
            var outputStorageParameter = (SourceItemList)Parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME];
            var spatialReferenceParameter = (SpatialReferenceParameter)Parameters[Label.PARAMETER_COORD_SYS_NAME];

            // Only a DatastoreSource carries a dataset definition from which a spatial reference
            // can be read.
            if (outputStorageParameter.FirstEntry is DatastoreSource outputStorage)
            {
                var featureDatsetDef = outputStorage.DatasetDefinition;
                // The null-conditional call yields null when there is no definition, which falls
                // through to enabling the parameter.
                var spatialReference = await QueuedTask.Run(() => featureDatsetDef?.GetSpatialReference());
                if (spatialReference is not null)
                {
                    // The storage's spatial reference is copied in and the parameter is locked;
                    // the return keeps the later line from enabling it again.
                    spatialReferenceParameter.SpatialReference = spatialReference.ObtainProxy();
                    spatialReferenceParameter.Enabled = false;
                    return;
                }
            }

            // Reached when the storage is not a datastore or defines no spatial reference, so the
            // user may choose one.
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
            // Paths are passed to the importer as text, not as opened sources.
            var inputFilePath = inputFileParameter.ValueAsText;
            var outputStorageParameter = (SourceItemList)parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME];
            var outputStoragePath = outputStorageParameter.ValueAsText;

            // The datastore type of the output is recorded for statistics on the ArcGIS Pro worker
            // thread.
            await QueuedTask.Run(() => ParameterStatistics.SetOutputDatastoreType(outputStorageParameter, Name));

            var geometryTypeParameter = (EnumChoiceParameter<GPXGeometryTypes>)Parameters[Label.PARAMETER_GEOMETRY_TYPES_NAME];
            // The attribute DisplayNames serve as the output field names, and their count is
            // recorded as the attribute statistic.
            var fieldNames = ((EnumChoiceParameter<GPXAttributeTypes>)Parameters[Label.PARAMETER_ATTRIBUTE_TYPES_NAME]).DisplayNames;
            StatisticsManager.SetValue(Name, StatisticsPropertyType.Attributes, fieldNames.Count);
            var keepAttributesParameter = (BooleanParameter)Parameters[Label.PARAMETER_KEEP_ADDITIONAL_ATTRIBUTES_NAME];

            var xtSpatialReference = ((SpatialReferenceParameter)Parameters[Label.PARAMETER_COORD_SYS_NAME]).SpatialReference;
            // GetOrigin turns the stored proxy back into a spatial reference; it stays null when
            // none was set.
            var spatialReference = xtSpatialReference?.GetOrigin();

            var timeZoneParameter = (DictionaryParameter)Parameters[Label.PARAMETER_TIMEZONE_NAME];
            var selectedTimeZoneId = timeZoneParameter.Value;
            // An empty parameter, or an Id no longer among the system zones, leaves timeZone null.
            var timeZone = !timeZoneParameter.IsEmpty2
                ? TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(tz => tz.Id == selectedTimeZoneId)
                : null;

            StatisticsManager.SetValue(Name, StatisticsPropertyType.KeepAdditionalAttributes, keepAttributesParameter.Value);

            // A null timeZone is replaced with the local zone here, so the importer always
            // receives a zone.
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
            // The count returned by ImportAsync is recorded as the input data count.
            StatisticsManager.SetValue(Name, StatisticsPropertyType.InputDataCount, dataCount);
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            // Yields once so the rest of the method runs as a continuation instead of inside the
            // caller's synchronous call.
            await Task.Yield();

            switch (param.Name)
            {
                case Label.PARAMETER_GPX_NAME:
                    ValidateGpx(result, (SourceItemList)Parameters[Label.PARAMETER_GPX_NAME]);
                    break;
                case Label.PARAMETER_GEOMETRY_TYPES_NAME:
                    var geometryTypes = (EnumChoiceParameter<GPXGeometryTypes>)Parameters[Label.PARAMETER_GEOMETRY_TYPES_NAME];
                    // Names are checked against the datastore only when the storage is a
                    // DatastoreSource with a datastore and at least one geometry type is chosen;
                    // otherwise only duplicate names are grouped.
                    if (((SourceItemList)Parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME]).FirstEntry is DatastoreSource outputStorage)
                    {
                        var geometryList = geometryTypes.DisplayNames;
                        var datastore = outputStorage.Datastore;
                        if (geometryList.Count > 0 && datastore is not null)
                        {
                            return ParameterValidator.CreateDatastoreResult<GPXGeometryTypes>(datastore, geometryTypes);
                        }
                    }
                    return ParameterValidator.GroupDuplicateNames<GPXGeometryTypes>(geometryTypes, false);
                case Label.PARAMETER_ATTRIBUTE_TYPES_NAME:
                    var attributeTypes = (EnumChoiceParameter<GPXAttributeTypes>)Parameters[Label.PARAMETER_ATTRIBUTE_TYPES_NAME];
                    var fieldNames = attributeTypes.DisplayNames;
                    // Field checks need selected names and a usable output source; if any
                    // condition fails, the incoming result is returned unchanged.
                    if (fieldNames != null && fieldNames.Count != 0)
                    {
                        var outputSource = ((SourceItemList)Parameters[Label.PARAMETER_OUTPUT_STORAGE_NAME]).FirstEntry;
                        if (outputSource is not null and not FailedDataSource)
                        {
                            var outputDatastore = (outputSource as DatastoreSource)?.Datastore;
                            // The field type profile comes from the datastore; without one, no
                            // field collection check is made.
                            var fieldTypeProfile = outputDatastore is null ? null : outputDatastore.ResolveDatastoreSource();
                            if (fieldTypeProfile != null)
                            {
                                // The result built here replaces the incoming one rather than
                                // being merged into it.
                                result = ParameterValidator.CreateFieldCollection<GPXAttributeTypes>(attributeTypes, fieldTypeProfile, null, ValidationDatasetType.FeatureClass, null);
                            }
                        }
                    }
                    break;
            }

            return result;
        }


        /// <summary>
        /// Checks run in order and stop at the first failure: existence, then opening through
        /// DatasetManager, then the presence of geometry.
        /// </summary>
        private static void ValidateGpx(IMessageLog result, SourceItemList fileParameter)
        {
            // An empty parameter, or a result already holding errors, adds no further messages.
            if (fileParameter.IsEmpty2) return;
            if (result.HasErrors) return;
            var filePath = fileParameter.ValueAsText;
            if (!File.Exists(filePath))
            {
                result.AddError(Properties.Resources.Validation_InvalidGpxFile, ErrorSeverity.High);
                return;
            }
            // A file that exists but cannot be opened as a GPX source gets the same invalid-file
            // error.
            if (!DatasetManager.Instance.TryOpen(filePath, out IGpxSource gpxSource))
            {
                result.AddError(Properties.Resources.Validation_InvalidGpxFile, ErrorSeverity.High);
                return;
            }
            // A readable file with no feature types is rejected because there would be nothing to
            // import.
            if (!gpxSource.GetFeatureTypes().Any())
            {
                result.AddError(Properties.Resources.Validation_GPXDoesNotContainGeometry, ErrorSeverity.High);
            }
        }

        #endregion
    }
}
