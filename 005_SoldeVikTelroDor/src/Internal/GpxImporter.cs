/*
 * Imports a GPX file into an output workspace, one output feature class per selected geometry
 * type, and adds each result to the active map. ImportAsync opens the file as a plugin datastore
 * and skips tables whose name suffix is not a selected geometry type. Each remaining table goes
 * through AddLayerAsync and CreateOutputAsync. That path deletes any same-named output, creates
 * the new dataset, copies the rows in one edit operation, then adds a feature layer. The
 * constructor fills the properties from the read options, and the later steps read them. The
 * project's editing state is recorded before the work starts and restored in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.PluginDatastore;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GpxImporter
    {
        /// <summary>
        /// Shared registry of plugin data sources keyed by the lower-cased GPX path, with the file
        /// name without extension as the value; this class only adds entries.
        /// </summary>
        private readonly IDictionary<string, string> _dataSources = XTPluginDataSources.Instance;

        public GpxImporter(GpxReadOptions options)
        {
            Attributes = options.Attributes;
            OutputName = options.OutputStorage;
            SkipEmpty = options.KeepAdditionalAttributes;
            GeometryNames = options.GeometryTypes;
            SourcePath = options.InputPath;
            OutputSpatialReference = options.SpatialReference;
            LocalTimeZone = options.TimeZone;
        }

        public IReadOnlyDictionary<GPXAttributeTypes, string> Attributes { get; set; }

        public string OutputName { get; set; }

        public bool SkipEmpty { get; set; }

        public IReadOnlyDictionary<GPXGeometryTypes, string> GeometryNames { get; set; }

        public string SourcePath { get; set; }

        public SpatialReference OutputSpatialReference { get; set; }

        public TimeZoneInfo LocalTimeZone { get; set; }

        /// <summary>
        ///     Imports the GPX file into the output workspace and adds the results to the active map.
        /// </summary>
        /// <param name="cancelTracker">An instance of <see cref="ICancelTracker" /> that provides an interface for cancellation</param>
        /// <returns>The number of imported features</returns>
        public async Task<long> ImportAsync(ICancelTracker cancelTracker)
        {
            var sourcePath = SourcePath;
            long featureCount = 0;

            // Get just the filename w/o path and extension for naming layers in Pro
            var layerName = Path.GetFileNameWithoutExtension(sourcePath ?? StringResourceDecoder.Decrypt("", 57909));

            // A group layer is created only when the setting asks for map output and a map view is
            // active; otherwise groupLayer stays null and layers are added with a null container.
            var addToGroupLayer = XtSingleton<BehaviorSettings>.Instance.AddOutputToMap;
            var map = MapView.Active?.Map;

            GroupLayer groupLayer = null;
            if (addToGroupLayer && map != null)
            {
                groupLayer = await QueuedTask.Run(() => LayerFactory.Instance.CreateGroupLayer(map, 0, layerName));
            }

            // Editing state is captured before any change so the finally block can undo the
            // temporary enabling and decide whether to save edits.
            var hadEdits = Project.Current.HasEdits;
            var editingEnabled = Project.Current.IsEditingEnabled;
            if (ApplicationOptions.EditingOptions.EnableEditingFromEditTab && !editingEnabled)
            {
                await Project.Current.SetIsEditingEnabledAsync(true);
            }

            try
            {
                try
                {
                    await QueuedTask.Run(async () =>
                    {
                        var path = SourcePath;
                        var name = Path.GetFileNameWithoutExtension(path);
                        // Lower-casing makes "Ride.GPX" and "ride.gpx" share one registry key, and
                        // the ContainsKey check keeps Add from throwing on a second import of the
                        // same file.
                        path = path.ToLowerInvariant();

                        if (!_dataSources.ContainsKey(path))
                        {
                            _dataSources.Add(path, name);
                        }

                        using (var datastore = GpxDatasource.CreateGpxDatastore(SourcePath))
                        {
                            var tableNames = datastore.GetTableNames();
                            for (var i = 0; i < tableNames.Count; i++)
                            {
                                var tableName = tableNames[i];
                                // The text after the last underscore, upper-cased, is compared
                                // with the enum names of the selected geometry types; for example
                                // "ride_tracks" yields "TRACKS", and a name without an underscore
                                // is used whole.
                                var geometryKey = tableName.Split('_').Last().ToUpperInvariant();

                                // Skip geometries that are not selected for output
                                if (!GeometryNames.Select(x => x.Key.ToString()).Contains(geometryKey))
                                {
                                    continue;
                                }

                                // A selected geometry whose configured output name is null is also
                                // skipped.
                                var geometryName = GeometryNames
                                    .FirstOrDefault(x => string.Equals(x.Key.ToString(), geometryKey)).Value;
                                if (geometryName == null)
                                {
                                    continue;
                                }

                                using (var featureClass = datastore.OpenTable(tableName) as FeatureClass)
                                {
                                    var shapeType = featureClass.GetDefinition().GetShapeType();
                                    var hasZ = featureClass.GetDefinition().HasZ();

                                    // The count is taken from the source table, so the returned
                                    // total is the number of GPX features read, not rows confirmed
                                    // written.
                                    featureCount += featureClass.GetCount();

                                    var info = new FeatureSourceInfo2
                                    {
                                        FeatureClass = featureClass,
                                        SourceName = geometryName,
                                        GeometryType = shapeType,
                                        HasZ = hasZ
                                    };

                                    // Awaited inside the using block so the source feature class
                                    // stays open until its rows have been copied.
                                    await AddLayerAsync(cancelTracker, groupLayer, info);
                                }
                            }
                        }
                    }, TaskCreationOptions.None);
                }
                catch (Exception ex)
                {
                    // The exception is logged and rethrown, so the finally block still runs and
                    // the caller receives the original exception.
                    SingletonHolder0275.LogException(ex);
                    throw;
                }
            }
            finally
            {
                // The active map is read again because the view may have changed during the
                // import; a group layer that ended up with no layers and no tables is removed.
                map = MapView.Active?.Map;
                if (map != null && groupLayer != null &&
                    (!addToGroupLayer || (groupLayer.Layers.Count == 0 && groupLayer.StandaloneTables.Count == 0)))
                {
                    await QueuedTask.Run(() => map.RemoveLayer(groupLayer));
                }

                // Editing is switched off again only if it was off before the import began.
                if (!editingEnabled)
                {
                    await Project.Current.SetIsEditingEnabledAsync(false);
                }

                // Edits are saved only when the project had none before, so edits the user already
                // had pending are not saved implicitly.
                if (!hadEdits && Project.Current.HasEdits)
                {
                    await Project.Current.SaveEditsAsync();
                }
            }

            return featureCount;
        }

        /// <summary>
        /// If a dataset with this name already exists in the output workspace, pending edits are
        /// saved and the dataset is deleted so it can be created again; if it does not exist,
        /// nothing happens.
        /// </summary>
        protected async Task SelectSpatialReferenceAsync(ICancelTracker cancelTracker, string name)
        {
            var workspace = OutputName;
            if (!DatasetUtilities.DatasetExists(workspace, name))
            {
                return;
            }

            cancelTracker.Message = string.Format(Properties.Resources.GpxImport_ReplacingOutput, name);
            await Project.Current.SaveEditsAsync();

            var result = await GeoprocessingHelpers.DeleteAsync(Path.Combine(workspace, name), null);
            GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
        }

        protected EditOperation CreateEditOperation(string name, Dataset dataset,
            Action<EditOperation.IEditContext> action)
        {
            // Progress display, messages and selection of new features are all turned off, so the
            // operation runs silently inside the caller's own progress reporting.
            var operation = new EditOperation
            {
                Name = name ?? StringResourceDecoder.Decrypt("", 58144),
                ShowProgressor = false,
                ProgressMessage = null,
                CancelMessage = null,
                SelectNewFeatures = false
            };
            operation.Callback(action, dataset);
            return operation;
        }

        protected async Task<DatasetCreator.DatasetResult> BuildFeatureAsync(ICancelTracker cancelTracker,
            FeatureSource source, string name, GeometryType geometryType, bool hasZ)
        {
            var workspace = OutputName;
            // When no output spatial reference is configured, the source's own spatial reference
            // is used. The returned field mapping is later used to match source fields to output
            // fields.
            var spatialReference = OutputSpatialReference ?? source.SpatialReference;

            await Project.Current.SaveEditsAsync();

            return await DatasetCreator.CreateAsync(source, workspace, name, cancelTracker, geometryType,
                Attributes, SkipEmpty, spatialReference, hasZ);
        }

        protected async Task UpdateRowsAsync(ICancelTracker cancelTracker, DataSource source,
            IList<int> fieldIndexes, Table table)
        {
            // One settings object is built per target field index, in the same order as
            // fieldIndexes.
            var fieldSettings = fieldIndexes.Select(index => new FieldCapitalizationSettings(index)).ToArray();

            var operation = CreateEditOperation(StringResourceDecoder.Decrypt("", 60756), table, context =>
            {
                // The table is invalidated before and after the row copy so displays showing it
                // refresh once the new rows exist.
                context.Invalidate(table);

                var reader = new FeatureRowReader(source, false, null)
                {
                    Target = table,
                    FieldDescriptors = fieldSettings,
                    TimeZone = LocalTimeZone
                };
                reader.Execute(cancelTracker, null);

                context.Invalidate(table);
            });

            // A failed execution that carries no error message is not treated as an error; only a
            // reported message leads to an exception.
            if (!await operation.ExecuteAsync() && !string.IsNullOrEmpty(operation.ErrorMessage))
            {
                throw new Exception(operation.ErrorMessage);
            }
        }

        private async Task AddLayerAsync(ICancelTracker cancelTracker, ILayerContainerEdit container,
            FeatureSourceInfo2 info)
        {
            var source = new FeatureClassSource(info.FeatureClass);

            var outputPath = await CreateOutputAsync(cancelTracker, source, info.SourceName, info.GeometryType, info.HasZ);

            await LayerSourceHelpers.AddFeatureLayerAsync(outputPath, container);
        }

        private async Task<string> CreateOutputAsync(ICancelTracker cancelTracker, FeatureSource source,
            string name, GeometryType geometryType, bool hasZ)
        {
            // The order matters: the old output is removed before a new dataset of the same name
            // is created, and rows are copied only after the field indexes are resolved against
            // the new table.
            await SelectSpatialReferenceAsync(cancelTracker, name);

            cancelTracker.Message = Properties.Resources.GpxImport_CreatingOutput;

            var (outputPath, fieldMapping) = await BuildFeatureAsync(cancelTracker, source, name, geometryType, hasZ);
            var table = await DatasetUtilities.OpenDatasetAsync<Table>(outputPath);

            // The progress maximum is set only when Get Count succeeds and returns an integer;
            // otherwise the tracker keeps its previous range.
            var countResult = await GeoprocessingHelpers.GetCount(source, null, GPExecuteToolFlags.None);
            if (!countResult.IsFailed && int.TryParse(countResult.ReturnValue, out var count))
            {
                cancelTracker.MaxRange = count;
            }

            var fieldIndexes = source.GetFieldIndexes(table, fieldMapping);

            // Control is yielded once before the row copy begins, letting the calling context
            // process pending work.
            await Task.Yield();

            await UpdateRowsAsync(cancelTracker, source, fieldIndexes, table);

            return outputPath;
        }
    }
}
