/*
 * Converts an input layer or table into a new output dataset: it checks the licence, validates
 * parameters, replaces any existing output, creates and opens the new table or feature class, then
 * runs a derived converter and adds the result to the map. Execute drives the whole sequence and
 * is the only public entry point for a run. The state it shares with the virtual steps is held in
 * protected fields: _namesMapping is filled when the output is created, and _fieldMapping is built
 * from it. AddIdField then extends _fieldMapping, so field mapping must run before the extra
 * fields are added. The _outputGeometryType field chooses the output kind: null gives a table, and
 * any other value gives a feature class.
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
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.Parameters;


namespace SoldeVik.TelroDor.Tools.Executors
{
    public abstract partial class FeatureConversionExecutorEx<ParametersType>
        where ParametersType : FeatureConversionParametersEx
    {
        // ========== Constructors ==========

        public FeatureConversionExecutorEx(GeometryType? outputGeometryType, ParametersType parameters)
            : this(parameters)
        {
            // A null geometry type passes this check and leads to table output. Unknown and
            // Envelope are rejected because they cannot define a feature class.
            if (outputGeometryType == GeometryType.Unknown || outputGeometryType == GeometryType.Envelope)
                throw new ArgumentException("Constructor to be used with polygon or polyline output.", "outputGeometryType");
            this._outputGeometryType = outputGeometryType;
        }

        /// <summary>
        /// Leaves _outputGeometryType null, so Execute and CreateOutputDataset create and open a
        /// plain table.
        /// </summary>
        protected FeatureConversionExecutorEx(ParametersType parameters)
        {
            _parameters = parameters;
        }


        // ========== Properties ==========

        public virtual bool UseInputAsTemplate { get { return true; } }
        /// <summary>
        /// UseInputAsTemplate and CreateFast are passed straight to the feature class creation
        /// call, so overriding them changes how the output schema is built.
        /// </summary>
        public virtual bool CreateFast { get { return true; } }
        /// <summary>
        /// A null value for HasZ or HasM is read as false when the feature class is created.
        /// </summary>
        public bool? HasZ { get; set; }
        public bool? HasM { get; set; }
        public string ConfigurationKeyword { get; set; }

        /// <summary>
        /// Set inside Execute once the created dataset has been opened. Field mapping, AddIdField
        /// and the converter all read it afterwards.
        /// </summary>
        public Table OutputDataset { get; private set; }
        public string OutputDatasetPath { get; protected set; }


        // ========== Protected members ========== 

        protected readonly ParametersType _parameters;
        /// <summary>
        /// Indexes of input fields, built by CreateFieldMapping. AddIdField may append the input
        /// ObjectID index to the end.
        /// </summary>
        protected List<int> _fieldMapping;
        /// <summary>
        /// Maps input field names to the names used in the output, as returned when the dataset is
        /// created. It is passed on to the field mapping.
        /// </summary>
        protected Dictionary<string, string> _namesMapping = new Dictionary<string, string>();
        protected string _idFieldName = string.Empty;
        protected GeometryType? _outputGeometryType;


        // ========== Methods ========== 

        public virtual async Task Execute(ICancelTracker trackCancel)
        {
            // Licence check //
            var license = LicenseCheck.Current.License;
            // When clock checking is on, a missing result fails just as a mismatched result does.
            if (license.IsClockCheckEnabled)
            {
                int? clockCheckResult = license.ClockCheckResult;
                if (!clockCheckResult.HasValue || clockCheckResult.Value != LicenseCheck.ClockCheckPassed)
                    throw FunctionalityLock.SystemDateModified();
            }
            LicenseUsageType licenceStatus = license.UsageType;
            switch (licenceStatus)
            {
                case LicenseUsageType.Perpetual:
                case LicenseUsageType.Trial:
                    {
                        DateTime? knownDate = license.Registration.IssueDate;
                        // A missing issue date becomes year 1. That leaves the lower bound
                        // unaffected and makes the trial end fall near year 1.
                        DateTime issueDate = knownDate.HasValue ? knownDate.Value : new DateTime(1, 1, 1);
                        // Find the period within which the licence is valid
                        DateTime earliestValidDate = DateTime.MinValue;
                        DateTime latestValidDate = DateTime.MaxValue;
                        if (earliestValidDate < issueDate)
                            earliestValidDate = issueDate;
                        knownDate = license.ActivationDate;
                        if (knownDate.HasValue && earliestValidDate < knownDate.Value)
                            earliestValidDate = knownDate.Value;
                        knownDate = license.LastCheckDate;
                        if (knownDate.HasValue)
                        {
                            if (earliestValidDate < knownDate.Value)
                                earliestValidDate = knownDate.Value;
                            int? gracePeriodDays = license.CheckGracePeriodDays;
                            if (gracePeriodDays.HasValue && gracePeriodDays.Value > 0)
                            {
                                // Example: if the last check was 10 days ago and the grace period
                                // is 7 days, the upper bound becomes 3 days in the past, and the
                                // clock check below throws.
                                if (latestValidDate > knownDate.Value.AddDays(gracePeriodDays.Value))
                                    latestValidDate = knownDate.Value.AddDays(gracePeriodDays.Value);
                            }
                        }
                        knownDate = license.ExpirationDate;
                        // The expiration date counts only for time-limited licences.
                        if (knownDate.HasValue && license.IsTimeLimited)
                        {
                            if (latestValidDate > knownDate.Value)
                                latestValidDate = knownDate.Value;
                        }
                        int? trialPeriodDays = license.TrialPeriodDays;
                        if (trialPeriodDays.HasValue && trialPeriodDays.Value > 0)
                        {
                            if (latestValidDate > issueDate.AddDays(trialPeriodDays.Value))
                                latestValidDate = issueDate.AddDays(trialPeriodDays.Value);
                        }
                        // The one-day tolerance applies only to the lower bound, so a clock
                        // slightly behind the activation or check date still passes. The upper
                        // bound has no slack.
                        TimeSpan tolerance = new TimeSpan(1, 0, 0, 0);
                        // Check machine clock
                        DateTime now = DateTime.Now.ToUniversalTime();
                        if (!(earliestValidDate <= now + tolerance) || !(now <= latestValidDate))
                            throw FunctionalityLock.GeoprocessingNeedsAValidLicence();
                        // A trial licence whose dates are valid is still refused here, so trials
                        // never reach the conversion.
                        if (license.UsageType == LicenseUsageType.Trial)
                            throw FunctionalityLock.NotAvailableInTrial();
                        break;
                    }
                case LicenseUsageType.Subscription:
                    {
                        // Check the subscription of the license
                        TimeSpan? subscriptionTimeLeft = license.SubscriptionTimeLeft;
                        // A missing time-left value lets the run continue. Only a known value of
                        // zero or less falls through to the grace time, which must itself be known
                        // and positive.
                        if (subscriptionTimeLeft.HasValue && subscriptionTimeLeft.Value.TotalDays <= 0)
                        {
                            subscriptionTimeLeft = license.SubscriptionGraceTimeLeft;
                            if (!subscriptionTimeLeft.HasValue || subscriptionTimeLeft.Value.TotalDays <= 0)
                                throw FunctionalityLock.SubscriptionExpired();
                        }
                        break;
                    }
                case LicenseUsageType.None:
                    throw FunctionalityLock.GeoprocessingNeedsAValidLicence();
                default:
                    throw FunctionalityLock.UnknownLicenceType();
            }
            // Licence check - End //
            ThrowIfInputDatasetIsNull();
            // These checks run before any output is touched, so invalid parameters never delete an
            // existing dataset.
            if (string.IsNullOrEmpty(_parameters.OutputDatasetName))
                throw new ApplicationException("Output dataset name not specified.");
            if (string.IsNullOrEmpty(_parameters.OutputDatasetPath))
                throw new ApplicationException("Output dataset path not specified.");
            if (!ValidateParameters(trackCancel))
                throw new ApplicationException("Validate parameters failed, see error log.");

            // Check output dataset existance
            if (await OutputDatasetExists(trackCancel))
                await DeleteOutputDataset(trackCancel);

            if (_outputGeometryType == null)
                OutputDatasetPath = await QueuedTask.Run(() => CreateOutputDataset(trackCancel));
            else
                OutputDatasetPath = await QueuedTask.Run(() => CreateOutputDataset(trackCancel));

            // Remembers whether the project had unsaved edits before the run. Edits are saved
            // afterwards only when the run itself introduced them, so the user's own pending edits
            // are never saved on their behalf.
            bool hadEdits = Project.Current.HasEdits;
            try
            {
                // An empty path leaves OutputDataset null.
                if (!string.IsNullOrWhiteSpace(OutputDatasetPath))
                {
                    if (_outputGeometryType == null)
                        await QueuedTask.Run(() => OutputDataset = DatasetUtilities.OpenTable(OutputDatasetPath));
                    else
                        await QueuedTask.Run(() => OutputDataset = DatasetUtilities.OpenFeatureClass(OutputDatasetPath));
                }
                // The feature count only sets the progress range. A failed count or a return value
                // that does not parse leaves the range unset without stopping the run.
                IGPResult countResult = await GpTools.GetCount(_parameters.Input, null, GPExecuteToolFlags.None);
                if (!countResult.IsFailed)
                {
                    int featureCount = 0;
                    if (int.TryParse(countResult.ReturnValue, out featureCount))
                        trackCancel.SetProgressRange(0, featureCount, 1);
                }
                _fieldMapping = await QueuedTask.Run(() => CreateFieldMapping());
                // Must follow CreateFieldMapping, because AddIdField appends to the list that call
                // returns.
                await AddAdditionalFields(trackCancel);
                await QueuedTask.Run(() => ExecuteConverter(trackCancel));
                await CreateOutputMapMember(OutputDatasetPath);
            }
            catch (Exception) { throw; }

            if (!hadEdits && Project.Current.HasEdits)
                await Project.Current.SaveEditsAsync();
        }

        protected virtual async Task<string> CreateOutputDataset(ICancelTracker trackCancel)
        {
            // The output goes inside the named feature dataset when one is given, and otherwise
            // directly under the output path.
            string outputLocation = string.IsNullOrEmpty(_parameters.OutputFeatureDatasetName)
                ? _parameters.OutputDatasetPath
                : Path.Combine(_parameters.OutputDatasetPath, _parameters.OutputFeatureDatasetName);
            if (_outputGeometryType.HasValue)
            {
                FeatureLayer inputLayer = _parameters.Input as FeatureLayer;
                SpatialReference spatialReference = _parameters.OutputSpatialReference;
                // An explicit output spatial reference takes priority. The input layer's own
                // reference is used only when none is given and the input is a feature layer.
                if (spatialReference == null && inputLayer != null)
                    spatialReference = await QueuedTask.Run(() => inputLayer.GetSpatialReference());
                // This cast requires the input to be a FeatureLayer whenever a geometry type is
                // set; the language throws if it is not.
                var featureClassResult = await DatasetUtilities.CreateFeatureClassAsync((FeatureLayer)_parameters.Input, outputLocation,
                    _parameters.OutputDatasetName, _outputGeometryType.Value, trackCancel,
                    HasM.GetValueOrDefault(), HasZ.GetValueOrDefault(), ConfigurationKeyword,
                    UseInputAsTemplate, CreateFast, spatialReference);
                // The names mapping returned by creation is kept for CreateFieldMapping, which
                // uses it to match input fields to output fields.
                _namesMapping = featureClassResult.NamesMapping;
                return featureClassResult.DatasetPath;
            }

            var tableResult = await DatasetUtilities.CreateTableAsync(_parameters.Input.GetTable(), outputLocation,
                _parameters.OutputDatasetName, trackCancel);
            _namesMapping = tableResult.NamesMapping;
            return tableResult.DatasetPath;
        }

        protected virtual async Task AddOutputToMap(ICancelTracker trackCancel)
        {
            // Without an active map view the method does nothing.
            Map map = (MapView.Active != null) ? MapView.Active.Map : null;
            if (map == null)
                return;
            trackCancel.SetProgressMessage(GlobalUtilitiesAGP.Text_AddingOutputToMap);
            string outputDatasetPath = OutputDatasetPath;
            await QueuedTask.Run(() =>
            {
                // DefaultIfEmpty(null) yields a single null for a map with no layers, which is why
                // the predicate checks for null. A layer is then created at the top of the map
                // only when no layer already has the output name.
                IEnumerable<Layer> allLayers = map.GetLayersAsFlattenedList().DefaultIfEmpty(null);
                if (allLayers.FirstOrDefault(layer => layer != null && layer.Name == _parameters.OutputDatasetName) == null)
                    LayerFactory.Instance.CreateFeatureLayer(new Uri(outputDatasetPath), map, 0, "", null);
            });
        }

        protected virtual void ThrowIfInputDatasetIsNull()
        {
            if (_parameters.Input == null)
                throw new ApplicationException("Input dataset not specified.");
        }

        // Can be overridden in tools where the extra fields need to be handled differently
        protected virtual async Task<List<int>> CreateFieldMapping()
        {
            // Matches input fields to the opened output through the names mapping, so it needs
            // OutputDataset to be set first.
            return await Database.GetDatasetFieldsMapping(_parameters.Input, OutputDataset, _namesMapping);
        }

        // Allows access to parameters before conversion starts.
        protected virtual bool ValidateParameters(ICancelTracker trackCancel)
        {
            return true;
        }

        protected virtual Task<bool> OutputDatasetExists(ICancelTracker trackCancel)
        {
            // The existence check ignores OutputFeatureDatasetName and looks only in the output
            // path, whereas the delete below includes the feature dataset when one is named.
            return QueuedTask.Run(() => DatasetUtilities.Exists(_parameters.OutputDatasetPath, _parameters.OutputDatasetName));
        }

        protected virtual async Task DeleteOutputDataset(ICancelTracker trackCancel)
        {
            trackCancel.SetProgressMessage(GlobalUtilitiesAGP.Text_DeletingExistingOutput);
            string outputPath = string.IsNullOrEmpty(_parameters.OutputFeatureDatasetName)
                ? Path.Combine(_parameters.OutputDatasetPath, _parameters.OutputDatasetName)
                : Path.Combine(_parameters.OutputDatasetPath, _parameters.OutputFeatureDatasetName, _parameters.OutputDatasetName);
            // The delete result is reported to the user. A second attempt is made only when every
            // one of the following holds: the result has warnings, one of them is a warning with
            // error code 110, the output path is not a geodatabase, and it is an existing folder.
            IGPResult gpResult = await GpTools.Delete(outputPath, null);
            gpResult.ShowMessages(GlobalUtilitiesAGP.Captions.DeleteDataset);
            if (!gpResult.HasWarnings())
                return;
            if (!gpResult.Messages.Any(m => m.Type == GPMessageType.Warning && m.ErrorCode == 110))
                return;
            if (await DatasetUtilities.IsGeodatabaseAsync(_parameters.OutputDatasetPath))
                return;
            if (!Directory.Exists(_parameters.OutputDatasetPath))
                return;

            // The second path is built from the output name's extension. With no extension, the
            // extension is stripped from the full path instead.
            string extension = Path.GetExtension(_parameters.OutputDatasetName);
            if (string.IsNullOrEmpty(extension))
            {
                outputPath = Path.ChangeExtension(outputPath, "");
            }
            else if (!string.Equals(extension, ""))
            {
                string separator = outputPath[outputPath.Length - 1] == '.' ? string.Empty : "";
                outputPath = string.Concat(outputPath, separator, "");
            }
            gpResult = await GpTools.Delete(outputPath, null);
            gpResult.ShowMessages(GlobalUtilitiesAGP.Captions.DeleteDataset);
        }

        protected virtual async Task AddAdditionalFields(ICancelTracker trackCancel)
        {
            // The ID field is added only when it is requested and a name is given.
            if (_parameters.AddIdField && !string.IsNullOrEmpty(_parameters.IdFieldName))
                await QueuedTask.Run(() => AddIdField(), TaskCreationOptions.None);
        }

        private async Task AddIdField()
        {
            TableDefinition inputDefinition = _parameters.Input.GetTable().GetDefinition();
            // An input without an ObjectID has no value to copy, so no field is added.
            if (!inputDefinition.HasObjectID())
                return;
            TableDefinition outputDefinition = OutputDataset.GetDefinition();
            IReadOnlyList<Field> outputFields = outputDefinition.GetFields();
            // The requested name is made unique against the output's current fields. The static
            // AddField then repeats this check on the name it receives.
            string idFieldName = DatabaseExtensions.SafeName(_parameters.IdFieldName, FieldType.Integer, outputFields, OutputDatasetPath);
            // The ID field is a nullable integer with precision 9 and scale 0. The input ObjectID
            // index is appended to the mapping only when the field was added and that index is
            // found.
            if (await AddField(OutputDatasetPath, outputDefinition, idFieldName, FieldType.Integer, 9, 0, 255, "", true))
            {
                int objectIdIndex = inputDefinition.FindField(inputDefinition.GetObjectIDField());
                if (objectIdIndex > -1)
                    _fieldMapping.Add(objectIdIndex);
            }
        }

        /// <summary>
        /// Wraps the given definition in a function and passes it on to the overload below.
        /// </summary>
        public static async Task<bool> AddField(string targetFeatureClassPath, TableDefinition tableDefinition,
           string fieldName, FieldType fieldType, int precision = 9, int scale = 0, int length = 255, string alias = "", bool isNullable = true)
           => await AddField(targetFeatureClassPath,
               () => tableDefinition, fieldName, fieldType, precision, scale, length, alias, isNullable);

        protected static async Task<bool> AddField(string targetFeatureClassPath, Func<TableDefinition> tableDefinition,
            string fieldName, FieldType fieldType, int precision = 9, int scale = 0, int length = 255, string alias = "", bool isNullable = true)
        {
            // OID and GlobalID fields are added as Integer and String fields respectively.
            if (fieldType == FieldType.OID)
                fieldType = FieldType.Integer;
            else if (fieldType == FieldType.GlobalID)
                fieldType = FieldType.String;
            // A null function or a null definition gives an empty field list, so the name is then
            // made safe against no existing fields.
            IEnumerable<ArcGIS.Core.Data.Field> targetFields = tableDefinition?.Invoke()?.GetFields() ?? Enumerable.Empty<ArcGIS.Core.Data.Field>();
            string targetFieldName = DatabaseExtensions.SafeName(fieldName, fieldType, targetFields, targetFeatureClassPath);
            IGPResult result = await GpTools.AddField(targetFeatureClassPath,
                targetFieldName, fieldType,
                precision, scale, length, alias,
                isNullable, false, "", null);
            result.ShowMessages(GlobalUtilitiesAGP.Captions.AddField);
            // A cancelled or failed tool run returns false. Messages have already been shown in
            // either case.
            if (result.IsCanceled)
                return false;
            return !result.IsFailed;
        }

        // All concrete converters create the output with SaveAs method
        protected abstract void ExecuteConverter(ICancelTracker trackCancel);

        /// <summary>
        /// Builds a short edit operation that selects no new features and shows no progressor or
        /// messages. A null or whitespace name throws before anything is created.
        /// </summary>
        protected EditOperation CreateEditOperation(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Argument must be non-null, and non whitespace", "name");

            EditOperation editOperation = new EditOperation();
            editOperation.Name = name;
            editOperation.SelectNewFeatures = false;
            editOperation.EditOperationType = EditOperationType.Short;
            editOperation.ProgressMessage = null;
            editOperation.CancelMessage = null;
            editOperation.ShowProgressor = false;
            return editOperation;
        }

    }
}
