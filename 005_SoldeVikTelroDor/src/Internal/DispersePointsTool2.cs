/*
 * Disperses point features by one of two methods and can write the result to a new feature class.
 * Validation adds any missing FID, X and Y fields named in the parameters to the input feature
 * class. Processing picks a runner for the chosen method and hands it those field names. When
 * output is requested, it first creates and opens an output feature class with ORIG_OID and
 * NEW_OID fields. The runner then runs inside an edit operation callback, and post-processing adds
 * the output path stored during processing to the map.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Importer for point input; the settings object, reached through Source, supplies the method,
    /// the parameters and the output location.
    /// </summary>
    internal sealed class DispersePointsTool2 : FeatureImporter<DispersePointsSettings>
    {
        #region Private fields
        /// <summary>
        /// Names of the two fields added to a newly created output class, both typed like the
        /// source object ID.
        /// </summary>
        private const string fieldNameOID = "ORIG_OID";
        private const string fieldNameNewOID = "NEW_OID";
        /// <summary>
        /// Holds the output path once ProcessAsync has created the output; it stays null when no
        /// output is requested.
        /// </summary>
        private string _outputName;
        private FeatureClass _outputFeatureClass;
        #endregion

        #region Ctor
        /// <summary>
        /// Fixes the input geometry type to Point for the base importer.
        /// </summary>
        public DispersePointsTool2(DispersePointsSettings settings)
            : base(GeometryType.Point, settings)
        {
        }
        #endregion

        #region Properties
        public string OutputName2
        {
            get
            {
                return _outputName;
            }
            set
            {
                _outputName = value;
            }
        }

        /// <summary>
        /// Only ProcessAsync assigns this, after opening the dataset at OutputName2.
        /// </summary>
        public FeatureClass OutputFeatureClass
        {
            get
            {
                return _outputFeatureClass;
            }
            private set
            {
                _outputFeatureClass = value;
            }
        }
        #endregion

        #region Overridden Members
        /// <summary>
        /// The base step runs first; a layer is added only when CreateOutput is set, so OutputName2
        /// has been filled by ProcessAsync in the same run.
        /// </summary>
        public override async Task PostProcessAsync(ICancelTracker cancelTracker)
        {
            await base.PostProcessAsync(cancelTracker);
            if (Source.CreateOutput)
            {
                await MapHelpers.AddLayerAsync(OutputName2, null);
            }
        }

        /// <summary>
        /// Queues a field for each of the FID, POINT_X and POINT_Y parameters that has a non-empty
        /// value naming a field FindField cannot locate. All queued fields are added in one
        /// AddFields call, and no call is made when nothing is missing. The FID field takes the
        /// source's object ID type, and X and Y are doubles.
        /// </summary>
        protected override async Task ValidateAsync(ICancelTracker cancelTracker)
        {
            FeatureSource featureSource = Source.FeatureSource;
            List<GeoprocessingHelpers.FieldDefinition> fields = new List<GeoprocessingHelpers.FieldDefinition>();
            string fid;
            string pointX;
            string pointY;

            // A parameter missing from the dictionary leaves the name null, which IsNullOrEmpty
            // skips the same way as an empty value.
            Source.Parameters.TryGetValue(DispersePointsParameter.FID, out fid);
            if (!string.IsNullOrEmpty(fid) && featureSource.FindField(fid) < 0)
            {
                FieldType oidType = FieldTypeSets.ToFieldType(featureSource);
                fields.Add(new GeoprocessingHelpers.FieldDefinition(fid, oidType, null));
            }

            Source.Parameters.TryGetValue(DispersePointsParameter.POINT_X, out pointX);
            if (!string.IsNullOrEmpty(pointX) && featureSource.FindField(pointX) < 0)
            {
                fields.Add(new GeoprocessingHelpers.FieldDefinition(pointX, FieldType.Double, null));
            }

            Source.Parameters.TryGetValue(DispersePointsParameter.POINT_Y, out pointY);
            if (!string.IsNullOrEmpty(pointY) && featureSource.FindField(pointY) < 0)
            {
                fields.Add(new GeoprocessingHelpers.FieldDefinition(pointY, FieldType.Double, null));
            }

            if (fields.Count > 0)
            {
                IGPResult result = await GeoprocessingHelpers.AddFields(FeatureClass, null, fields.ToArray());
                GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddFields);
            }
        }

        #region Execute
        /// <summary>
        /// Configures a runner, optionally prepares an output class, then runs the runner inside
        /// one edit operation on the input class.
        /// </summary>
        protected override async Task ProcessAsync(ICancelTracker cancelTracker)
        {
            FeatureClass featureClass = FeatureClass;
            DispersePointsMethod method = Source.Method;
            DispersePointsToolBase outputRows = null;
            // RANDOMLY uses DispersePointsTool3 and BY_CLUSTERS uses DispersePointsRunner, both
            // driven through the DispersePointsToolBase members below.
            if (method == DispersePointsMethod.RANDOMLY)
            {
                outputRows = new DispersePointsTool3(Source, ObjectIds);
            }
            else if (method == DispersePointsMethod.BY_CLUSTERS)
            {
                outputRows = new DispersePointsRunner(Source, ObjectIds);
            }
            outputRows.InputClass = featureClass;

            string fid;
            string pointX;
            string pointY;
            // Field names are passed whenever the key exists, even when the value is empty, unlike
            // the checks in ValidateAsync.
            if (Source.Parameters.TryGetValue(DispersePointsParameter.FID, out fid))
            {
                outputRows.OidFieldName = fid;
            }
            if (Source.Parameters.TryGetValue(DispersePointsParameter.POINT_X, out pointX))
            {
                outputRows.XFieldName = pointX;
            }
            if (Source.Parameters.TryGetValue(DispersePointsParameter.POINT_Y, out pointY))
            {
                outputRows.YFieldName = pointY;
            }

            // The output must exist and be opened before the edit operation, because the runner
            // receives OutputClass before Execute runs.
            if (Source.CreateOutput)
            {
                OutputName2 = await CreateOutputAsync(cancelTracker);
                OutputFeatureClass = await DatasetUtilities.OpenDatasetAsync<FeatureClass>(OutputName2);
                if (FeatureClass == null)
                {
                    Trace.TraceWarning(string.Concat("", OutputName2, ""));
                }

                // Add Fields
                await AddFields(cancelTracker);
                outputRows.OutputClass = OutputFeatureClass;
            }

            // Execute runs inside the callback so its changes belong to this edit operation, with
            // the input class invalidated before and after the run.
            EditOperation editOperation = CreateEditOperation("");
            editOperation.Callback(context =>
            {
                context.Invalidate(featureClass);
                outputRows.Execute(cancelTracker, null);
                context.Invalidate(featureClass);
            }, featureClass);
            await editOperation.ExecuteAsync().EnsureSucceeded(true);
        }
        #endregion
        #endregion

        #region Private members
        /// <summary>
        /// Builds the location from the workspace, appending the feature dataset when one is set.
        /// For example, workspace W.gdb and dataset D give W.gdb\D. The spatial reference falls
        /// back to the source's when Source.Crs is null, and null HasZ or HasM values become false.
        /// </summary>
        private async Task<string> CreateOutputAsync(ICancelTracker cancelTracker)
        {
            FeatureSource featureSource = Source.FeatureSource;
            string location = string.IsNullOrEmpty(Source.FeatureDataset)
                ? Source.Workspace
                : Path.Combine(Source.Workspace, Source.FeatureDataset);
            SpatialReference spatialReference = Source.Crs;
            if (spatialReference == null)
            {
                spatialReference = featureSource.SpatialReference;
            }
            string outputName = Source.OutputName;
            bool hasZ = HasZ.GetValueOrDefault();
            bool hasM = HasM.GetValueOrDefault();
            DatasetCreator.DatasetResult result = await DatasetCreator.CreateFeatureClassAsync(location,
                                                                                           outputName,
                                                                                           GeometryType.Polyline,
                                                                                           spatialReference,
                                                                                           null,
                                                                                           hasZ,
                                                                                           hasM,
                                                                                           null,
                                                                                           null,
                                                                                           cancelTracker);
            // This path becomes OutputName2 and is used to open the dataset and later to add the
            // layer.
            return result.OutputPath;
        }

        /// <summary>
        /// A cancellation token is passed only when the tracker also implements
        /// ICancellationSource; otherwise AddFields gets null.
        /// </summary>
        private async Task AddFields(ICancelTracker cancelTracker)
        {
            ICancellationSource cancellationSource = cancelTracker as ICancellationSource;
            CancellationToken? cancellationToken = cancellationSource == null
                ? (CancellationToken?)null
                : cancellationSource.Token;
            FieldType oidType = FieldTypeSets.ToFieldType(Source.FeatureSource);
            IGPResult result = await GeoprocessingHelpers.AddFields(OutputFeatureClass,
                                                                         cancellationToken,
                                                                         new GeoprocessingHelpers.FieldDefinition[]
                                                                         {
                                                                             new GeoprocessingHelpers.FieldDefinition(fieldNameOID, oidType, null),
                                                                             new GeoprocessingHelpers.FieldDefinition(fieldNameNewOID, oidType, null)
                                                                         });
            GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddFields);
        }
        #endregion
    }
}
