/*
 * Runs a fixed import pipeline that copies features from a source into a newly created feature
 * class and then adds the result to the map. ExecuteAsync checks the source and may delete an
 * existing output. It then creates the target feature class and opens it, copies the rows and
 * optionally adds a source-ID field. Last, it runs the subclass's ProcessAsync and
 * post-processing, adds the layer and saves edits. Most steps run on the ArcGIS worker thread
 * through QueuedTask and are virtual hooks for subclasses. Shared state flows forward: the field
 * map, FeatureClass and ObjectIds are each set by one step and read by later ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor.Internal
{
  internal abstract partial class FeatureImporter<T> where T : SourceProperties
  {
    /// <summary>
    /// Filled from the list returned by CopyRowsTo in GetObjectIds; AddFieldsAsync may append to it
    /// after the source-ID field is added.
    /// </summary>
    protected List<int> ObjectIds;
    /// <summary>
    /// Field map returned when the output feature class is created; GetObjectIds passes it to
    /// CopyRowsTo, so it must be set before rows are copied.
    /// </summary>
    protected IDictionary<string, string> FieldAliases;

    protected readonly GeometryType GeometryType;
    protected readonly T Source;
    private readonly GeometryType[] AcceptableGeomTypes;

    protected FeatureImporter(GeometryType geometryType, T source)
    {
      GeometryType = geometryType;
      Source = source;
    }

    /// <summary>
    /// When true, ResolveOutputNameAsync passes the feature source to dataset creation; subclasses
    /// override this to pass null instead.
    /// </summary>
    public virtual bool RequiresSpatialReference => true;
    /// <summary>
    /// Null means false when the feature class is created, through GetValueOrDefault.
    /// </summary>
    public bool? HasZ { get; set; }
    public bool? HasM { get; set; }

    public FeatureClass FeatureClass { get; private set; }

    protected FeatureClass GetTargetFeatureClass() => FeatureClass;

    public string OutputName { get; protected set; }

    protected abstract Task ProcessAsync(ICancelTracker cancelTracker);

    /// <summary>
    /// The order matters: the output name and field map must exist before FeatureClass is opened
    /// and rows are copied, and ObjectIds must be filled before ValidateAsync can extend it.
    /// </summary>
    public virtual async Task ExecuteAsync(ICancelTracker cancelTracker)
    {
      ValidateSource();

      if (String.IsNullOrEmpty(Source.Name))
        throw new InvalidOperationException("Tool name must not be empty");

      if (String.IsNullOrEmpty(Source.WorkspacePath))
        throw new InvalidOperationException("Tool workspace must not be null or empty");

      // The default ShouldRun returns true, so only an override can stop the run here, and it
      // stops by throwing.
      if (!ShouldRun(cancelTracker))
        throw new InvalidOperationException("Geoprocessing is cancelled as preconditions are not met.");

      // The existence check runs on the worker thread, and PrepareAsync deletes the old output
      // only when one is found.
      if (await EvaluateOnWorkerAsync(cancelTracker))
        await PrepareAsync(cancelTracker);

      string outputName = await QueuedTask.Run(async () => await ResolveOutputNameAsync(cancelTracker));
      OutputName = outputName;

      // Recorded before any change so that, at the end, edits are saved only when this run created
      // them and the user had no pending edits of their own.
      bool hadEdits = Project.Current.HasEdits;

      FeatureClass = await DatasetUtilities.OpenDatasetAsync<FeatureClass>(OutputName);
      // A missing dataset is only logged; execution continues.
      if (FeatureClass == null)
        Logger.Error(OutputName + " not found");

      IGPResult countResult = await QueuedTask.Run(() =>
        GeoprocessingHelpers.GetCount(Source.FeatureSource, null, GPExecuteToolFlags.None));
      // Progress is set to the range 0 to count in steps of 1; if GetCount fails or returns a
      // non-numeric value, the tracker is left uninitialized.
      if (!countResult.IsFailed && int.TryParse(countResult.ReturnValue, out int count))
        cancelTracker.InitCancelTracker(0L, count, 1L);

      ObjectIds = await QueuedTask.Run(GetObjectIds);

      await QueuedTask.Run(async () => await ValidateAsync(cancelTracker));
      await QueuedTask.Run(() => ProcessAsync(cancelTracker));

      await PostProcessAsync(cancelTracker);

      await PrepareOutputPathAsync(OutputName);

      if (!hadEdits && Project.Current.HasEdits)
        await Project.Current.SaveEditsAsync();
    }

    public virtual Task PostProcessAsync(ICancelTracker cancelTracker)
    {
      return Task.CompletedTask;
    }

    protected virtual void ValidateSource()
    {
      if (Source.FeatureSource == null)
        throw new InvalidOperationException("");
    }

    protected virtual List<int> GetObjectIds()
    {
      return Source.FeatureSource.CopyRowsTo(FeatureClass, FieldAliases);
    }

    protected virtual Task PrepareOutputPathAsync(string path)
    {
      return MapHelpers.AddLayerAsync(path, null);
    }

    protected virtual bool ShouldRun(ICancelTracker cancelTracker)
    {
      return true;
    }

    protected virtual Task<bool> EvaluateOnWorkerAsync(ICancelTracker cancelTracker)
    {
      return QueuedTask.Run(OutputExists);
    }

    protected virtual async Task PrepareAsync(ICancelTracker cancelTracker)
    {
      cancelTracker.Message = Resources.MsgDeletingExisting;

      // For example, workspace ws.gdb, dataset Roads and name Lines give ws.gdb\Roads\Lines;
      // without a dataset name, the result is ws.gdb\Lines.
      string outputPath = String.IsNullOrEmpty(Source.FeatureDatasetName)
        ? Path.Combine(Source.WorkspacePath, Source.Name)
        : Path.Combine(Source.WorkspacePath, Source.FeatureDatasetName, Source.Name);

      IGPResult result = await GeoprocessingHelpers.DeleteAsync(outputPath, null);
      GeoprocessingHelpers.LogResult(result, GeoprocessingHelpers.ToolNames.DissolveTool);

      // A second delete is tried only when the first delete reports a warning with error code 110.
      // The workspace must also not be a datastore path and must be an existing directory, which
      // means a file-system folder.
      if (!result.HasWarnings())
        return;

      if (!result.Messages.Any(m => m.Type == GPMessageType.Warning && m.ErrorCode == 110))
        return;

      if (await DatasetUtilities.IsDatastorePathAsync(Source.WorkspacePath))
        return;

      if (!Directory.Exists(Source.WorkspacePath))
        return;

      string extension = Path.GetExtension(Source.Name);
      if (String.IsNullOrEmpty(extension))
      {
        outputPath = Path.ChangeExtension(outputPath, "");
      }
      else if (!extension.EndsWith(""))
      {
        string separator = outputPath[outputPath.Length - 1] == '.' ? string.Empty : "";
        outputPath = String.Concat(outputPath, separator, "");
      }

      result = await GeoprocessingHelpers.DeleteAsync(outputPath, null);
      GeoprocessingHelpers.LogResult(result, GeoprocessingHelpers.ToolNames.DissolveTool);
    }

    protected virtual async Task ValidateAsync(ICancelTracker cancelTracker)
    {
      // The source-ID field is added only when the source asks for it; the field name and the list
      // it extends come from the source and from GetObjectIds.
      if (Source.AddSourceIdField)
      {
        await AddFieldsAsync(Source.SourceIdFieldName, Source.FeatureSource, ObjectIds);
      }
    }

    protected async Task AddFieldsAsync(string fieldName, FeatureSource featureSource, List<int> targetIds)
    {
      if (String.IsNullOrEmpty(fieldName))
        return;

      // The new field takes its type from the source's OID field; with no OID field, nothing is
      // added.
      IFieldDefinition sourceField = featureSource.FindOidField();
      if (sourceField == null)
        return;

      FieldDescriptor fd = new FieldDescriptor();
      fd.Name = fieldName;
      fd.Alias = fieldName;
      fd.Type = sourceField.FieldType;
      // A length above 4 marks the field as high precision, so AddField maps an OID of length 8 to
      // BigInteger and an OID of length 4 to Integer.
      fd.IsHighPrecision = sourceField.Length > 4;

      if (await AddField(OutputName, FeatureClass, fd))
      {
        // Appended only when the add-field tool reports success.
        targetIds.Add(featureSource.FindField(sourceField.Name));
      }
    }

    protected internal static async Task<bool> AddField(string tablePath, Table table, FieldDescriptor fd)
    {
      FieldType fieldType = fd.Type.ToArcGisFieldType();

      // OID and GlobalID types cannot be added as ordinary fields, so they are turned into integer
      // and string columns.
      if (fieldType == FieldType.OID)
      {
        fieldType = fd.IsHighPrecision ? FieldType.BigInteger : FieldType.Integer;
      }
      else if (fieldType == FieldType.GlobalID)
      {
        fieldType = FieldType.String;
      }
      var fields = table.GetDefinition().GetFields();

      // The requested name is adjusted against the table's existing fields before the tool runs.
      string validName = LayerSourceHelpers.GetValidFieldName(fd.Name, fieldType, fields, tablePath);

      var result = await GeoprocessingHelpers.AddField(tablePath,
                                                            validName,
                                                            fieldType,
                                                            fd.Precision, fd.Scale, fd.Length,
                                                            fd.Alias, fd.IsNullable,
                                                            false,
                                                            "",
                                                            null);
      GeoprocessingHelpers.LogResult(result, GeoprocessingHelpers.ToolNames.AddField);
      // Warnings still count as success; only a failed or cancelled result returns false.
      return !(result.IsFailed || result.IsCanceled);
    }

    protected virtual async Task<string> ResolveOutputNameAsync(ICancelTracker cancelTracker)
    {
      FeatureSource featureSource = Source.FeatureSource;
      string workspacePath = String.IsNullOrEmpty(Source.FeatureDatasetName)
        ? Source.WorkspacePath
        : Path.Combine(Source.WorkspacePath, Source.FeatureDatasetName);

      SpatialReference spatialReference = Source.Crs;
      if (spatialReference == null)
      {
        // A spatial reference read from the feature source is stored back into Source, so later
        // steps reuse it instead of reading it again.
        spatialReference = await QueuedTask.Run(featureSource.GetSpatialReference);
        Source.Crs = spatialReference;
      }

      DatasetCreator.DatasetResult result = await DatasetCreator.CreateFeatureClassAsync(workspacePath,
                                                                             Source.Name,
                                                                             GeometryType,
                                                                             spatialReference,
                                                                             RequiresSpatialReference ? featureSource : null,
                                                                             HasZ.GetValueOrDefault(),
                                                                             HasM.GetValueOrDefault(),
                                                                             null,
                                                                             null,
                                                                             cancelTracker);
      FieldAliases = result.FieldMap;
      // The output path returned here becomes OutputName; ExecuteAsync opens it and later adds it
      // to the map as a layer.
      return result.OutputPath;
    }

    protected internal EditOperation CreateEditOperation(string name)
    {
      if (String.IsNullOrWhiteSpace(name))
        throw new ArgumentException("", "");

      // Builds a short edit operation that selects no new features and shows no progressor or
      // messages; a blank name throws before anything is created.
      EditOperation editOperation = new EditOperation();
      editOperation.Name = name;
      editOperation.SelectNewFeatures = false;
      editOperation.EditOperationType = EditOperationType.Short;
      editOperation.ProgressMessage = null;
      editOperation.CancelMessage = null;
      editOperation.ShowProgressor = false;
      return editOperation;
    }

    private bool OutputExists()
    {
      // Checks only the workspace and the name; the feature dataset name is not used in this
      // check.
      return DatasetUtilities.DatasetExists(Source.WorkspacePath, Source.Name);
    }
  }
}
