/*
 * Imports GPX data into an output geodatabase, feature dataset or folder as a chained
 * geoprocessing tool. ConstructParameters links the GPX file, output workspace, geometry types and
 * attributes in that order, and each change handler refills the next parameter's selection.
 * UpdateFeatureClassName reads the GPX file's table names to preselect geometry types, and
 * UpdateOutputFeatureLayer narrows the attribute set to match them. ValidateParameterInternal
 * checks each parameter by name. Execute gathers every value into a GPXExecutionInput, runs
 * ImportFromGPXExecutor, records statistics and refreshes the output workspace.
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

using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.KML;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Validation;

namespace SoldeVik.TelroDor.Tools.GPX.ImportFromGpx
{
    internal sealed partial class ImportFromGPXTool : ToolBase
    {
        #region Properties and Variables

        private bool _isInputValid;
        /// <summary>
        /// Default output field name per GPX attribute, taken from resources; its key set also
        /// serves as the full attribute selection in UpdateOutputFeatureLayer.
        /// </summary>
        private Dictionary<GPXAttributeTypes, string> gpxAttributeDefaultFieldNames;
        /// <summary>
        /// Default output field name per GPX geometry type; ConstructParameters indexes it with
        /// every enum value, so an enum member without an entry here throws KeyNotFoundException
        /// when the parameters are built.
        /// </summary>
        private Dictionary<GPXGeometryTypes, string> gpxGeometryDefaultFieldNames;

        #endregion

        public ImportFromGPXTool()
        {
            // Filled in the constructor so both maps exist before ConstructParameters reads them.
            this.gpxAttributeDefaultFieldNames = new Dictionary<GPXAttributeTypes, string>()
        {
            { GPXAttributeTypes.Name, Resources.ImportFrmGPXAttName },
            { GPXAttributeTypes.Descr, Resources.ImportFrmGPXAttDescr },
            { GPXAttributeTypes.Comment, Resources.ImportFrmGPXAttComment },
            { GPXAttributeTypes.Symbol, Resources.ImportFrmGPXAttSymbol },
            { GPXAttributeTypes.Time, Resources.ImportFrmGPXAttTime },
            { GPXAttributeTypes.Elevation, Resources.ImportFrmGPXAttElevation },
        };
            this.gpxGeometryDefaultFieldNames = new Dictionary<GPXGeometryTypes, string>()
        {
            { GPXGeometryTypes.WAYPOINT, Resources.ImportFrmGPXGeomWAYPOINTDefaultField },
            { GPXGeometryTypes.ROUTEPOINT, Resources.ImportFrmGPXGeomROUTEPOINTDefaultField },
            { GPXGeometryTypes.ROUTE, Resources.ImportFrmGPXGeomROUTEDefaultField },
            { GPXGeometryTypes.TRACKPOINT, Resources.ImportFrmGPXGeomTRACKPOINTDefaultField },
            { GPXGeometryTypes.TRACK, Resources.ImportFrmGPXGeomTRACKDefaultField }
        };
        }

        #region Form UI

        /// <summary>
        /// Returns the text before the last directory separator, or the input unchanged when there
        /// is none; a null input throws NullReferenceException.
        /// </summary>
        public static string GetFolderFromPath(string input)
        {
            int num = input.LastIndexOf(Path.DirectorySeparatorChar);
            if (num == -1)
            {
                return input;
            }
            string text = input.Substring(0, num);
            // A prefix of two characters or fewer, such as the drive "C:", gets a trailing
            // separator, so "C:\trip.gpx" yields "C:\" while "D:\data\trip.gpx" yields "D:\data";
            // "\trip.gpx" gives an empty prefix and so yields "\".
            if (text.Length <= 2)
            {
                text = string.Format("{0}{1}", text, Path.DirectorySeparatorChar);
            }
            return text;
        }

        #endregion
        #region Parameters

        /// <summary>
        /// Constructs the parameters.
        /// </summary>
        /// <returns>Parameters for Import from Gpx.</returns>
        public override IParameters ConstructParameters()
        {
            // Required input, limited in the file dialog to the .gpx extension.
            var gpxFile = Parameter.FileBuilder(nameof(Resources.ImportFrmParamGpx), ParameterType.Required, ParameterDirection.Input);
            gpxFile.Filter("GPX Files", new[] { "*.gpx" });

            // The output workspace is linked to the GPX file and reports its own changes to
            // UpdateOutputWorkspace.
            var outputWorkspace = Parameter.WorkspaceBuilder(nameof(Resources.ImportFrmParamGdb), ParameterType.Required, ParameterDirection.Output);
            outputWorkspace.LinkedTo(gpxFile);
            outputWorkspace.PropertyChanged(UpdateOutputWorkspace);

            // The filters below keep a service field only when its Owner holds all three dataset
            // flags, not just one of them.
            var attributeOwner = AttributeFieldOwner.PointDataset | AttributeFieldOwner.PolylineDataset | AttributeFieldOwner.PolygonDataset;

            // One description per geometry type, each proposing its default field name as a new
            // string field.
            var gpxGeometry = Parameter.ParametersBuilder<GPXGeometryTypes>(nameof(Resources.ImportFrmParamGeom), ParameterType.Required, Enum.GetValues(typeof(GPXGeometryTypes)).Cast<GPXGeometryTypes>().
                                                             ToDictionary(parameter => parameter, parameter => new ParameterDescription(parameter, EnumExtension.Description(parameter), this.gpxGeometryDefaultFieldNames[parameter], FieldType.String, XtParameterEditingType.New)), null);
            gpxGeometry.AvailableValues(ServiceField.ServiceFields.Where(f => (f.Owner & attributeOwner) == attributeOwner).Select(f => f.ProvidedName()).ToList());
            // Every geometry type starts selected; UpdateFeatureClassName later narrows this to
            // the types found in the file.
            gpxGeometry.SetValue(Enum.GetValues(typeof(GPXGeometryTypes)).Cast<GPXGeometryTypes>().ToArray());
            gpxGeometry.LinkedTo(outputWorkspace);
            // Geometry selection changes run UpdateFeatureClassName.
            gpxGeometry.PropertyChanged(UpdateFeatureClassName);

            var gpxAttributes = Parameter.ParametersBuilder<GPXAttributeTypes>(nameof(Resources.ImportFrmParamGpxAttribute), ParameterType.Optional, Enum.GetValues(typeof(GPXAttributeTypes)).Cast<GPXAttributeTypes>().
                                                              ToDictionary(parameter => parameter, parameter => new ParameterDescription(parameter, EnumExtension.Description(parameter), this.gpxAttributeDefaultFieldNames[parameter], FieldType.String, XtParameterEditingType.New)), null);
            gpxAttributes.AvailableValues(ServiceField.ServiceFields.Where(f => (f.Owner & attributeOwner) == attributeOwner).Select(f => f.ProvidedName()).ToList());
            // Every attribute starts selected, matching the full key set used by
            // UpdateOutputFeatureLayer.
            gpxAttributes.SetValue(Enum.GetValues(typeof(GPXAttributeTypes)).Cast<GPXAttributeTypes>().ToArray());
            gpxAttributes.LinkedTo(gpxGeometry);
            // Attribute changes run UpdateOutputFeatureLayer, which resets the attribute selection
            // from the chosen geometry types.
            gpxAttributes.PropertyChanged(UpdateOutputFeatureLayer);

            var coordinateSystem = Parameter.CoordinateSystemBuilder(nameof(Resources.Options_ApplyCoordSystem), ParameterType.Optional, ParameterDirection.Input);

            var timeZoneCollection = Parameter.CollectionBuilder(nameof(Resources.Options_TimeZone), ParameterType.Optional, ParameterDirection.Input);
            // Each entry maps a time zone's full standard name to its base UTC offset; Execute
            // later looks the zone up again by that name.
            foreach (TimeZoneInfo timeZoneInfo in TimeZones.CreateList())
            {
                timeZoneCollection.Add(timeZoneInfo.FullStandardName(), timeZoneInfo.BaseUtcOffset);
            }
            // Defaults to the local time zone.
            timeZoneCollection.SetValue(TimeZones.Local().FullStandardName());

            var keepAdditionalFields = Parameter.BooleanValueBuilder(nameof(Resources.Options_KeepAdditionalFields), ParameterType.Optional, ParameterDirection.Input);
            // Additional fields are dropped unless the user opts in.
            keepAdditionalFields.Reset(false);

            // The order here is the order the parameters are held and shown in.
            var parameters = new ToolParameters
            {
                gpxFile, outputWorkspace, gpxGeometry, gpxAttributes,
                keepAdditionalFields, coordinateSystem, timeZoneCollection
            };
            return parameters;
        }

        /// <summary>
        /// Without a GPX path the selection falls back to all geometry types and no descriptions
        /// are rebuilt.
        /// </summary>
        private async Task UpdateFeatureClassName()
        {
            var gpxFile = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGpx)).CastTo<FileParameter>();
            var outputWorkspace = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGdb)).CastTo<WorkspaceParameter>();
            var parameters = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGeom)).CastTo<ParametersParameter<GPXGeometryTypes>>();
            var gpxPath = gpxFile.ProvidedValue();
            if (string.IsNullOrEmpty(gpxPath))
            {
                parameters.SetValue(gpxGeometryDefaultFieldNames.Keys);
                return;
            }
            // The cache is refreshed before the datastore is opened.
            GpxCache.Refresh(gpxPath);
            var featureClassGpxTypes = new List<GPXGeometryTypes>();
            // The datastore is read on the ArcGIS Pro queued worker thread; the list filled inside
            // the lambda is only read after the await completes.
            await QueuedTask.Run(() =>
            {
                // Each table name's text after its last underscore is parsed as a geometry type,
                // so "trip_TRACK" gives TRACK; a suffix that is not an enum name makes Enum.Parse
                // throw ArgumentException. Reverse only flips the order of the types collected.
                using (var file = GpxPluginDatastore.Open(gpxPath))
                    foreach (var type in file.GetTableNames().Reverse().Select(tableName => tableName.Split('_').Last()).
                                                                   Select(typeName => (GPXGeometryTypes)Enum.Parse(typeof(GPXGeometryTypes), typeName)))
                        featureClassGpxTypes.Add(type);
            });
            parameters.SetValue(featureClassGpxTypes);
            // Field descriptions are rebuilt only after the new selection is set, so they cover
            // the types just read from the file.
            var descriptions = await Parameter.CreateFieldDescriptionsAsync(outputWorkspace, gpxFile, parameters, gpxGeometryDefaultFieldNames);
            parameters.SetDescriptions(descriptions);
        }

        private async Task UpdateOutputFeatureLayer()
        {
            var gpxGeometry = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGeom)).CastTo<ParametersParameter<GPXGeometryTypes>>();
            var gpxAttributes = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGpxAttribute)).CastTo<ParametersParameter<GPXAttributeTypes>>();
            var geometryTypes = gpxGeometry.ProvidedValue();
            // When the selection has at least one type and all of them are ROUTE or TRACK, only
            // Name, Descr and Comment are selected. {ROUTE, TRACK} gives those three, {TRACK,
            // TRACKPOINT} gives all six, and an empty selection also gives all six.
            if (geometryTypes.Count() > 0 &&
                !geometryTypes.Contains(GPXGeometryTypes.WAYPOINT) &&
                !geometryTypes.Contains(GPXGeometryTypes.ROUTEPOINT) &&
                !geometryTypes.Contains(GPXGeometryTypes.TRACKPOINT))
            {
                gpxAttributes.SetValue(new List<GPXAttributeTypes>
                {
                    GPXAttributeTypes.Name,
                    GPXAttributeTypes.Descr,
                    GPXAttributeTypes.Comment
                });
                return;
            }
            gpxAttributes.SetValue(gpxAttributeDefaultFieldNames.Keys);
        }

        #endregion

        #region Execution

        /// <summary>
        /// execution of the tool.
        /// </summary>
        /// <param name="parameters">Tool parameters.</param>
        /// <param name="trackCancel">Optional argument.</param>
        /// <param name="options">Optional argument.</param>
        /// <param name="messages">Optional argument.</param>
        /// <returns>Task</returns>
        public override async Task Execute(IParameters parameters, ICancelTracker trackCancel = null,
                                           EnvelopeAsyncParameter options = null, ToolMessages messages = null)
        {
            // The GPX path and workspace come from the parameters argument, the other values from
            // the tool's own parameter set via GetParameter().
            var gpxData = parameters.ParameterFromName(nameof(Resources.ImportFrmParamGpx)).CastTo<FileParameter>().ProvidedValue();
            var outputWorkspace = parameters.ParameterFromName(nameof(Resources.ImportFrmParamGdb)).CastTo<WorkspaceParameter>();
            var outputFeatureDataset = outputWorkspace.ProvidedValue();
            var gpxGeometryTypes = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGeom)).CastTo<ParametersParameter<GPXGeometryTypes>>().
                                              ProvidedValue();
            var gpxAttributes = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGpxAttribute)).CastTo<ParametersParameter<GPXAttributeTypes>>().
                                           ProvidedValue();
            bool keepAdditionaAttributes = GetParameter().ParameterFromName(nameof(Resources.Options_KeepAdditionalFields)).CastTo<BooleanValueParameter>().
                                                       ProvidedValue();
            // With no coordinate system chosen, the null-conditional leaves the spatial reference
            // null.
            var spatialReference = GetParameter().ParameterFromName(nameof(Resources.Options_ApplyCoordSystem)).CastTo<CoordinateSystemParameter>().
                                              ProvidedValue()?.Origin();
            var timeZoneParameter = GetParameter().ParameterFromName(nameof(Resources.Options_TimeZone)).CastTo<CollectionParameter>();
            // The zone is found by comparing full standard names with the list built in
            // ConstructParameters; an unspecified or unmatched name gives null, and the executor
            // input then falls back to the local zone.
            TimeZoneInfo timeZone = timeZoneParameter.IsValueSpecified() ? TimeZones.CreateList().FirstOrDefault((TimeZoneInfo timeZoneInfo) => timeZoneInfo.FullStandardName() == timeZoneParameter.ProvidedValue()) : null;

            // The executor is disposed as soon as Run returns; its result is recorded as the input
            // data count.
            using (var executor = new ImportFromGPXExecutor(new GPXExecutionInput
            {
                Gpx = gpxData,
                GpxGeometryTypes = gpxGeometryTypes,
                GpxAttributes = gpxAttributes,
                OutputLocation = outputFeatureDataset,
                KeepAdditionalAttributes = keepAdditionaAttributes,
                SpatialReference = spatialReference,
                TimeZone = timeZone ?? TimeZones.Local()
            }))
            {
                int count = await executor.Run();
                Statistics.Set(StatisticsPropertyType.InputDataCount, count);
            }
            // The refresh runs on the queued worker thread, and its exceptions are swallowed so a
            // failed refresh cannot fail an import that has already finished.
            await QueuedTask.Run(() =>
            {
                try
                {
                    var workspace = outputFeatureDataset.GetFromFileGeodatabaseOrFile();
                    outputWorkspace.Refresh(Parameter, workspace);
                }
                catch
                {
                }
            });
            // These options are recorded only after the import and refresh complete.
            Statistics.Set(StatisticsPropertyType.KeepAdditionalAttributes, keepAdditionaAttributes);
            Statistics.Set(StatisticsPropertyType.Attributes, gpxAttributes);
        }

        #endregion

        #region Validation

        protected override async Task<IValidationResult> ValidateParameterInternal(IValidationResult result, IToolParameter param)
        {
            // Yielding first makes the rest of the validation run as a continuation rather than
            // inline in the caller.
            await Task.Yield();
            switch (param.Name())
            {
                case nameof(Resources.ImportFrmParamGpx):
                    {
                        FileParameter fileParameter = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGpx)).CastTo<FileParameter>();
                        return ValidateGpx(result, fileParameter);
                    }
                case nameof(Resources.ImportFrmParamGeom):
                    {
                        var gpxGeometry = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGeom)).CastTo<ParametersParameter<GPXGeometryTypes>>();
                        string outputLocation = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGdb)).CastTo<WorkspaceParameter>().ProvidedValue();
                        // The geometry parameter is marked invalid when no type is selected or the
                        // output location is empty or does not resolve to a workspace; otherwise
                        // the target datasets are checked against the overwrite setting.
                        if (gpxGeometry.ProvidedValue().Count() <= 0 || string.IsNullOrEmpty(outputLocation) || outputLocation.GetFromFileGeodatabaseOrFile() == null)
                        {
                            return gpxGeometry.CreateValidationResult<GPXGeometryTypes>(false);
                        }
                        return await QueuedTask.Run(() => outputLocation.ValidateOutputDatasets(gpxGeometry, ToolSettings.Current.OverwriteOutput));
                    }
                case nameof(Resources.ImportFrmParamGpxAttribute):
                    {
                        var gpxAttributes = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGpxAttribute)).CastTo<ParametersParameter<GPXAttributeTypes>>();
                        string outputLocation = GetParameter().ParameterFromName(nameof(Resources.ImportFrmParamGdb)).CastTo<WorkspaceParameter>().ProvidedValue();
                        // An empty selection or output location, or one that does not resolve,
                        // leaves the result untouched instead of adding an error.
                        if (gpxAttributes.ProvidedValue().Count() <= 0 || string.IsNullOrEmpty(outputLocation))
                        {
                            break;
                        }
                        var workspace = outputLocation.GetFromFileGeodatabaseOrFile();
                        if (workspace == null)
                        {
                            break;
                        }
                        return await QueuedTask.Run(() => gpxAttributes.ValidateAttributes(null, workspace, null, ValidationDatasetType.FeatureClass, null));
                    }
                case nameof(Resources.ImportFrmParamGdb):
                    {
                        // The coordinate system parameter is first reset with a null reference; a
                        // feature dataset found below marks it again with that dataset's
                        // reference.
                        await UpdateSpatialReferenceParameterAsync(null);
                        if (param.HasError())
                        {
                            break;
                        }
                        string outputPath = param.ValueAsText();
                        try
                        {
                            // A geodatabase or folder is accepted as it stands; an exception from
                            // either check falls through to parsing the value as a feature dataset
                            // path.
                            if (await outputPath.IsGeodatabaseAsync() || outputPath.IsFolder())
                            {
                                return result;
                            }
                        }
                        catch
                        {
                        }
                        // The path is split into geodatabase, feature class and feature dataset
                        // parts; a missing dataset part is an error.
                        outputPath.SplitDatasetPath(out string geodatabasePath, out string featureClassName, out string featureDatasetName);
                        if (string.IsNullOrEmpty(featureDatasetName))
                        {
                            result.AddMessage(Resources.ValidateInvalidFeatureDataset, ValidationResultErrorSeverity.Error);
                        }
                        else if (!string.IsNullOrEmpty(geodatabasePath))
                        {
                            // A geodatabase part that is only a folder adds an error, and the open
                            // below is still attempted.
                            if (geodatabasePath.IsFolder())
                            {
                                result.AddMessage(Resources.ValidateInvalidFeatureDataset, ValidationResultErrorSeverity.Error);
                            }
                            await QueuedTask.Run(() =>
                            {
                                using (var geodatabase = geodatabasePath.OpenGeodatabase())
                                {
                                    if (geodatabase == null)
                                    {
                                        return;
                                    }
                                    // The feature dataset is looked up by name, ignoring case.
                                    var definition = geodatabase.GetDefinitions<FeatureDatasetDefinition>().
                                                                 FirstOrDefault(d => string.Equals(d.GetName(), featureDatasetName, StringComparison.OrdinalIgnoreCase));
                                    if (definition == null)
                                    {
                                        result.AddMessage(Resources.ValidateInvalidFeatureDataset, ValidationResultErrorSeverity.Error);
                                        return;
                                    }
                                    // The spatial reference update is started without awaiting; it
                                    // only records that a reference was found.
                                    _ = UpdateSpatialReferenceParameterAsync(definition.GetSpatialReference());
                                }
                            });
                        }
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// The while loop runs at most once and every branch leaves it with break. Nothing is added
        /// when no value is specified or the result already holds an error. A path that fails to
        /// parse gets the "cannot be empty" error, a parsed file with no GPX content gets
        /// NoGpxFileData, and a specified but empty path gets the "cannot be empty" error.
        /// </summary>
        private IValidationResult ValidateGpx(IValidationResult result, FileParameter fileParameter)
        {
            while (fileParameter.IsValueSpecified())
            {
                if (!result.IsValid)
                {
                    break;
                }
                string input = fileParameter.ProvidedValue();
                GpxFile data;
                if (!string.IsNullOrEmpty(input))
                {
                    if (!input.TryParseGpx(out data))
                    {
                        result.AddMessage(Resources.ValidateOutputCannotBeEmpty, ValidationResultErrorSeverity.Error);
                    }
                    else if (!data.GetGpx().Any())
                    {
                        result.AddMessage(Resources.NoGpxFileData, ValidationResultErrorSeverity.Error);
                    }
                    break;
                }
                result.AddMessage(Resources.ValidateOutputCannotBeEmpty, ValidationResultErrorSeverity.Error);
                break;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Only whether a reference was passed matters: null calls Updated(true), anything else
        /// Updated(false), and the reference itself is not stored. With nothing awaited inside, the
        /// method completes synchronously.
        /// </summary>
        private async Task UpdateSpatialReferenceParameterAsync(SpatialReference spatialRef = null)
        {
            var spatialReferenceParameter = GetParameter().ParameterFromName(nameof(Resources.Options_ApplyCoordSystem)).
                                                           CastTo<CoordinateSystemParameter>();
            if (spatialRef == null)
            {
                spatialReferenceParameter.Updated(true);
                return;
            }
            spatialReferenceParameter.Updated(false);
        }
    }
}
