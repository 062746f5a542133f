/*
 * Converts the features of an input layer into a new output feature class, with subclasses
 * supplying the per-feature conversion through ExecuteConverter. Execute is the single entry
 * point: it checks the license and parameters, deletes any existing output, has the output created
 * and opened, builds an input-to-output field mapping, adds optional extra fields and then runs
 * the converter on the ArcGIS Pro worker thread. The mapping list, the output feature class and
 * its path are shared state set by Execute in that order. Steps that must run after an earlier one
 * (mapping after the output opens, the ID field after the mapping) depend on this sequence.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ObriNo.Licensing.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Tools.Executors
{
    public abstract partial class FeatureConversionExecutor<ParametersType> where ParametersType : FeatureConversionParameters
    {
        protected readonly ParametersType _parameters;

        /// <summary>
        /// Indexes into the input's fields, built by CreateFieldMapping; AddIdField appends to it,
        /// so it must be assigned before AddAdditionalFields runs.
        /// </summary>
        protected List<int> _fieldMapping;
        /// <summary>
        /// Passed to the field-mapping helper on every call to CreateFieldMapping; starts empty,
        /// and subclasses may fill it beforehand.
        /// </summary>
        protected Dictionary<string, string> _namesMapping = new Dictionary<string, string>();
        protected string _idFieldName = string.Empty;
        protected GeometryType _outputGeometryType;

        /// <summary>
        /// Public constructor for subclasses that fix the output shape; the protected one below
        /// leaves _outputGeometryType at its default value.
        /// </summary>
        public FeatureConversionExecutor(GeometryType outputGeometryType, ParametersType parameters) : this(parameters)
        {
            // Enum.IsDefined catches integers cast to GeometryType that match no named member;
            // Unknown and GeometryBag are valid members but are rejected separately below.
            if (!Enum.IsDefined(typeof(GeometryType), outputGeometryType)) throw new InvalidEnumArgumentException("OutputGeometryType", (int)outputGeometryType, typeof(GeometryType));
            if (outputGeometryType == GeometryType.Unknown || outputGeometryType == GeometryType.GeometryBag)
            {
                throw new ArgumentException("Unsupported output geometry type.", "outputGeometryType");
            }

            _outputGeometryType = outputGeometryType;
        }

        protected FeatureConversionExecutor(ParametersType parameters)
        {
            _parameters = parameters;
        }

        protected abstract void ExecuteConverter(ICancelTracker trackCancel);

        /// <summary>
        /// The steps run in a fixed order: license, parameters, delete old output, create output,
        /// open it, set progress, mapping, extra fields, conversion, map layer, save. Any thrown
        /// exception leaves the later steps undone.
        /// </summary>
        public virtual async Task Execute(ICancelTracker trackCancel)
        {
            var license = LicenseManager.Current.License;
            if (license.IsVersionRestricted)
            {
                int? licensedVersion = license.ProductVersion;
                if (!licensedVersion.HasValue || licensedVersion.Value != LicenseManager.ProductVersion)
                {
                    throw new LicenseVersionException();
                }
            }

            // Perpetual and Trial licenses are checked against a date window; Subscription is
            // checked against remaining time; None and any unlisted type throw.
            switch (license.UsageType)
            {
                case LicenseUsageType.Perpetual:
                case LicenseUsageType.Trial:
                    {
                        DateTime? currentDate = license.Activation.Date;
                        // A missing activation date becomes year 1, which equals
                        // DateTime.MinValue, so validFrom is unchanged; a positive TrialDays limit
                        // then falls in year 1 and the window check below fails.
                        DateTime activationDate = currentDate.HasValue ? currentDate.Value : new DateTime(1, 1, 1);
                        DateTime validFrom = DateTime.MinValue;
                        DateTime validTo = DateTime.MaxValue;
                        // validFrom is raised to the latest of activation, start and issue dates,
                        // while validTo is lowered to the earliest of issue+ValidDays, expiration
                        // and activation+TrialDays.
                        if (validFrom < activationDate) { validFrom = activationDate; }
                        currentDate = license.StartDate;
                        if (currentDate.HasValue && validFrom < currentDate.Value)
                        {
                            validFrom = currentDate.Value;
                        }
                        currentDate = license.IssueDate;
                        if (currentDate.HasValue)
                        {
                            if (validFrom < currentDate.Value)
                            {
                                validFrom = currentDate.Value;
                            }
                            int? validDays = license.ValidDays;
                            // Example: issued on day D with ValidDays 30 gives validTo = D+30
                            // unless an earlier limit already applies; zero or negative ValidDays
                            // are ignored.
                            if (validDays.HasValue && validDays.Value > 0 && validTo > currentDate.Value.AddDays(validDays.Value))
                            {
                                validTo = currentDate.Value.AddDays(validDays.Value);
                            }
                        }
                        currentDate = license.ExpirationDate;
                        // The expiration date only counts when the license is flagged as expiring.
                        if (currentDate.HasValue && license.Expires && validTo > currentDate.Value)
                        {
                            validTo = currentDate.Value;
                        }
                        int? trialDays = license.TrialDays;
                        if (trialDays.HasValue && trialDays.Value > 0 && validTo > activationDate.AddDays(trialDays.Value))
                        {
                            validTo = activationDate.AddDays(trialDays.Value);
                        }
                        TimeSpan tolerance = new TimeSpan(1, 0, 0, 0);
                        DateTime now = DateTime.Now;
                        DateTime today = now.Date;
                        // A one-day tolerance lets validFrom be up to a day after today; for
                        // example validFrom at tomorrow midnight still passes, but today after
                        // validTo throws.
                        if (!(validFrom <= today + tolerance) || !(today <= validTo))
                        {
                            throw new ExpiredLicensedException();
                        }
                        if (LicenseManager.Current.License.UsageType == LicenseUsageType.None)
                        {
                            throw new InvalidLicenseStateException();
                        }
                        break;
                    }
                case LicenseUsageType.Subscription:
                    {
                        TimeSpan? timeLeft = license.SubscriptionTimeLeft;
                        // A null time left passes; zero or negative time left passes only while a
                        // positive grace period remains.
                        if (timeLeft.HasValue && timeLeft.Value.TotalMilliseconds <= 0)
                        {
                            timeLeft = license.GracePeriodTimeLeft;
                            if (!timeLeft.HasValue || timeLeft.Value.TotalMilliseconds <= 0)
                            {
                                throw new UnsupportedLicenseLevelException();
                            }
                        }
                    }
                    break;
                case LicenseUsageType.None:
                    throw new InvalidLicenseException();
                default:
                    throw new LicenseChangedException();
            }

            // Parameters checks
            ThrowIfInputDatasetIsNull();
            if (string.IsNullOrEmpty(_parameters.OutputName))
            {
                throw new InvalidOperationException("IDS_ERROR_InvalidOutputName");
            }
            if (string.IsNullOrEmpty(_parameters.OutputWorkspace))
            {
                throw new InvalidOperationException("IDS_ERROR_InvalidOutputPath");
            }
            // Hook for subclass checks, run only after the name and workspace checks have passed;
            // the base version accepts everything.
            if (!ValidateParameters(trackCancel))
            {
                throw new InvalidOperationException("IDS_ERROR_InvalidParameters");
            }

            if (await OutputDatasetExists(trackCancel))
            {
                // Delete output dataset if it already exists
                await DeleteOutputDataset(trackCancel);
            }

            // Create output dataset for feature class
            OutputFeatureClassPath = await QueuedTask.Run(() => CreateOutputDataset(trackCancel));

            // Captured before any conversion edits so that only a project with no unsaved edits
            // beforehand gets saved at the end, leaving a user's own pending edits unsaved.
            bool hadEdits = Project.Current.HasEdits;
            try
            {
                // An empty or blank path skips opening, so OutputFeatureClass keeps its previous
                // value.
                if (!string.IsNullOrWhiteSpace(OutputFeatureClassPath))
                {
                    await QueuedTask.Run(() => OutputFeatureClass = FeatureClassUtils.GetFeatureClassWorkspace(OutputFeatureClassPath));
                }

                // Progress range is set only when the count tool succeeds and returns an integer;
                // otherwise progress runs without a range.
                IGPResult countResult = await Geoprocessor.GetCountAsync(_parameters.InputLayer, null, GPExecuteToolFlags.None);
                if (!countResult.IsFailed)
                {
                    int count = 0;
                    if (int.TryParse(countResult.ReturnValue, out count))
                    {
                        trackCancel.SetProgressRange(0, count, 1);
                    }
                }

                // The mapping is built after the output is opened, since it compares input fields
                // with OutputFeatureClass.
                var getMappingResult = await QueuedTask.Run(() => CreateFieldMapping());
                _fieldMapping = getMappingResult;

                await AddAdditionalFields(trackCancel);
                await QueuedTask.Run(() => ExecuteConverter(trackCancel));

                // Create map layers
                await CreateOutputMapMember(OutputFeatureClassPath);
            }
            catch (Exception) { throw; }

            // Saves only when edits appeared during this run and none were pending before it.
            if (!hadEdits && Project.Current.HasEdits)
            {
                await Project.Current.SaveEditsAsync();
            }
        }

        protected virtual void ThrowIfInputDatasetIsNull()
        {
            if (_parameters.InputLayer == null) { throw new InvalidOperationException("IDS_ERROR_NoInputFeatureClass"); }
        }

        #region Properties

        /// <summary>
        /// Default answers of true; subclasses override to change them.
        /// </summary>
        public virtual bool UseInputAsTemplate
        {
            get { return true; }
        }

        public virtual bool CreateFast
        {
            get { return true; }
        }

        public bool? HasZ { get; set; }

        public bool? HasM { get; set; }

        public string ConfigurationKeyword { get; set; }

        public FeatureClass OutputFeatureClass { get; private set; }

        public string OutputFeatureClassPath { get; protected set; }
        #endregion

        #region Protected Members

        /// <summary>
        /// Delegates to the shared mapping helper with the input layer, the opened output and the
        /// name map; the result becomes _fieldMapping.
        /// </summary>
        protected async virtual Task<List<int>> CreateFieldMapping()
        {
            return await GeometryTypeInputToOutputMapping.GetFieldMapping(_parameters.InputLayer, OutputFeatureClass, _namesMapping);
        }

        protected virtual bool ValidateParameters(ICancelTracker trackCancel)
        {
            return true;
        }

        /// <summary>
        /// Runs on the worker thread because it opens the workspace to look up the output name.
        /// </summary>
        protected virtual Task<bool> OutputDatasetExists(ICancelTracker trackCancel)
        {
            return QueuedTask.Run(() =>
            {
                return FeatureClassUtils.FeatureClassExists(_parameters.OutputWorkspace, _parameters.OutputName);
            });
        }

        /// <summary>
        /// Deletes the output by workspace/name, or workspace/dataset/name when a feature dataset
        /// is set. A failure is retried only in one case: the messages hold a warning with error
        /// code 110 and the workspace is a plain folder that exists rather than a geodatabase.
        /// </summary>
        protected virtual async Task DeleteOutputDataset(ICancelTracker trackCancel)
        {
            trackCancel.CheckContinueProgress(SoldeVik.TelroDor.Properties.Resources.PLogProcDeleteOutput);
            string outputPath = string.IsNullOrEmpty(_parameters.OutputFeatureDataset)
                ? Path.Combine(_parameters.OutputWorkspace, _parameters.OutputName)
                : Path.Combine(_parameters.OutputWorkspace, _parameters.OutputFeatureDataset, _parameters.OutputName);

            IGPResult result = await Geoprocessor.DeleteAsync(outputPath, null);
            Geoprocessor.ReadMessages(result, LogType.WARNING);
            if (!result.IsFailed) { return; }
            // Failures without that warning end here silently; the messages were already logged as
            // warnings.
            if (!result.Messages.Any(m => m.Type == GPMessageType.Warning && m.ErrorCode == 110)) { return; }

            // Retry as a shapefile when the output goes to a folder
            if (await WorkspaceUtils.IsGeodatabaseAsync(_parameters.OutputWorkspace)) { return; }
            if (!Directory.Exists(_parameters.OutputWorkspace)) { return; }

            // In a folder the output is a shapefile, so the retry path gets ".shp" appended when
            // the name has no extension; names already ending in ".shp" are retried unchanged.
            string extension = Path.GetExtension(_parameters.OutputName);
            if (string.IsNullOrEmpty(extension))
            {
                outputPath = outputPath + ".shp";
            }
            else if (!string.Equals(extension, ".shp"))
            {
                string separator = outputPath[outputPath.Length - 1] == '.' ? string.Empty : ".";
                outputPath = outputPath + separator + ".shp";
            }

            result = await Geoprocessor.DeleteAsync(outputPath, null);
            Geoprocessor.ReadMessages(result, LogType.WARNING);
        }

        /// <summary>
        /// Adds the ID field only when both the option is on and a field name is given.
        /// </summary>
        protected virtual async Task AddAdditionalFields(ICancelTracker trackCancel)
        {
            if (_parameters.AddIdField && !string.IsNullOrEmpty(_parameters.IdFieldName))
            {
                await QueuedTask.Run(() => AddIdField());
            }
        }

        /// <summary>
        /// Adds one field through the Add Field tool and reports true only when the tool neither
        /// failed nor was canceled. Its messages are logged as informative.
        /// </summary>
        protected static async Task<bool> AddField(string targetDatasetPath,
                                Func<TableDefinition> targetDatasetDef,
                                string fieldName, FieldType fieldType,
                                int precision = 9, int scale = 0, int length = 255,
                                string alias = "", bool isNullable = true)
        {
            // OID and GlobalID types are turned into Integer and String so the value lands in an
            // ordinary field.
            if (fieldType == FieldType.OID) { fieldType = FieldType.Integer; }
            else if (fieldType == FieldType.GlobalID) { fieldType = FieldType.String; }

            IEnumerable<Field> currentFields = null;
            // Existing fields come from the callback's definition; a null callback or null
            // definition leaves an empty list, so the name is made unique against nothing.
            if (targetDatasetDef != null)
            {
                TableDefinition definition = targetDatasetDef();
                currentFields = definition != null ? definition.GetFields() : null;
            }
            currentFields = currentFields ?? System.Linq.Enumerable.Empty<Field>();

            // Add Field to output
            string formattedName = FieldUtils.CreateUniqueFieldName(fieldName, fieldType, currentFields, targetDatasetPath);

            var gp = await Geoprocessor.AddFieldAsync(targetDatasetPath, formattedName, fieldType, precision, scale, length, alias, isNullable, false, "", null);

            Geoprocessor.ReadMessages(gp, LogType.INFORMATIVE);

            var result = !gp.IsCanceled && !gp.IsFailed;

            return result;
        }

        /// <summary>
        /// Does nothing without an active map; otherwise adds a layer for the output path at the
        /// top of the map, unless a layer named like the output already exists anywhere in the map,
        /// group layers included.
        /// </summary>
        protected virtual async Task AddOutputToMap(ICancelTracker trackCancel)
        {
            Map outputMap = MapView.Active?.Map;
            if (outputMap == null) { return; }
            trackCancel.CheckContinueProgress(SoldeVik.TelroDor.Properties.Resources.PLogProcLoadResults);
            string datasetPath = OutputFeatureClassPath;
            await QueuedTask.Run(() =>
            {
                Layer existingLayer = outputMap.GetLayersAsFlattenedList().FirstOrDefault(l => l != null && l.Name == _parameters.OutputName);
                if (existingLayer == null)
                {
                    LayerFactory.Instance.CreateFeatureLayer(new Uri(datasetPath), outputMap, 0, "", null);
                }
            });
        }

        /// <summary>
        /// Builds a short edit operation that shows no progressor, has no messages and leaves new
        /// features unselected; a name is required.
        /// </summary>
        protected EditOperation CreateEditOperation(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("The edit operation name is required.", "name");
            }
            EditOperation operation = new EditOperation();
            operation.Name = name;
            operation.SelectNewFeatures = false;
            operation.EditOperationType = EditOperationType.Short;
            operation.ProgressMessage = null;
            operation.CancelMessage = null;
            operation.ShowProgressor = false;
            return operation;
        }

        #endregion Protected Members

        #region Private Members

        /// <summary>
        /// Copies input ObjectIDs into a new integer field on the output. Inputs without an
        /// ObjectID get no field, and the mapping gains the input ObjectID index only when the
        /// field was added.
        /// </summary>
        private async Task AddIdField()
        {
            FeatureClassDefinition inputDefinition = _parameters.InputLayer.GetFeatureClass().GetDefinition();
            if (!inputDefinition.HasObjectID()) { return; }

            FeatureClassDefinition outputDefinition = OutputFeatureClass.GetDefinition();
            IReadOnlyList<Field> outputFields = outputDefinition.GetFields();

            // The name is made unique against the output's current fields before AddField makes it
            // unique again.
            string fieldName = FieldUtils.CreateUniqueFieldName(_parameters.IdFieldName, FieldType.Integer, outputFields, OutputFeatureClassPath);
            if (await AddField(OutputFeatureClassPath, outputDefinition, fieldName, FieldType.Integer, 9, 0, 255, "", true))
            {
                int index = inputDefinition.FindField(inputDefinition.GetObjectIDField());
                // FindField returns -1 when the field is absent, in which case the mapping is left
                // as it was.
                if (index > -1)
                {
                    _fieldMapping.Add(index);
                }
            }
        }

        /// <summary>
        /// Returns the input layer's spatial reference.
        /// </summary>
        private ArcGIS.Core.Geometry.SpatialReference GetSplitSpatialReference() => _parameters.InputLayer.GetSpatialReference();

        #endregion Private Members
    }
}
