/*
 * Copies the rows of a source data source into a newly created table or feature class, then adds
 * the result to the current map. ExecuteAsync runs the whole load in a fixed order: check the
 * source, delete any existing output, create and open the new dataset, set up progress, copy rows,
 * optionally add a source-id field, run the subclass step, and add the output as a layer or table.
 * The shared state is set along this path: DatasetName and Table first, then ExtraProperties, then
 * ObjectIds. Later steps read these values. Edits are saved at the end only if the project had no
 * pending edits before the run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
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

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Subclasses supply ExecuteSynchronously and may override the virtual hooks that ExecuteAsync
/// calls in order.
/// </summary>
internal abstract class DataLoaderBase<T>
    where T : FeatureSourceInfo
{
    protected readonly T Source;
    /// <summary>
    /// Holds the list returned by LoadObjectIds. It is null until ExecuteAsync reaches that step.
    /// </summary>
    protected List<int> ObjectIds;
    /// <summary>
    /// When null, the output is a standalone table. When set, the output is a feature class of this
    /// geometry type.
    /// </summary>
    protected GeometryType? GeometryKind;
    protected string _idFieldName = String.Empty;
    /// <summary>
    /// Replaced by the field map that ResolveSpatialDatasetAsync gets from dataset creation, and
    /// then passed to CopyRowsTo.
    /// </summary>
    protected IDictionary<string, string> ExtraProperties = new Dictionary<string, string>();

    private bool? _hasZ;
    private bool? _hasM;
    private Table? _table;
    private string? _tableName;

    /// <summary>
    /// A null type is allowed and makes the output a table. Unknown and GeometryBag are rejected.
    /// </summary>
    public DataLoaderBase(GeometryType? type, T model) : this(model)
    {
        if (type == GeometryType.Unknown || type == GeometryType.GeometryBag) throw new ArgumentException(HR._x.ch(), nameof(type));
        GeometryKind = type;
    }
    protected DataLoaderBase(T model) => Source = model;

    public virtual bool RequiresSpatialReference => true;

    public bool? HasZ
    {
        get => _hasZ;
        set => _hasZ = value;
    }

    public bool? HasM
    {
        get => _hasM;
        set => _hasM = value;
    }

    public Table? Table
    {
        get => _table;
        private set => _table = value;
    }

    public string? DatasetName
    {
        get => _tableName;
        protected set => _tableName = value;
    }

    /// <summary>
    /// Runs inside QueuedTask.Run after the rows are copied and ProcessFeaturesAsync has finished,
    /// but before the output is added to the map.
    /// </summary>
    protected abstract void ExecuteSynchronously(ICancelTracker cancellable);

    public virtual async Task ExecuteAsync(ICancelTracker cancellable)
    {
        ValidateSource();
        if (String.IsNullOrEmpty(Source.Name)) throw new InvalidOperationException(HR._x.ci());
        if (String.IsNullOrEmpty(Source.Path)) throw new InvalidOperationException(HR._x.dq());

        if (!CanExecute(cancellable)) throw new InvalidOperationException(HR._x.cj());
        // The delete step runs only when the target dataset already exists.
        if (await CheckSourceExistsAsync(cancellable)) await RunToolAsync(cancellable);

        DatasetName = await QueuedTask.Run(() => ResolveSpatialDatasetAsync(cancellable));
        // This is recorded before any edits are made. Without it, the final save could also commit
        // edits the user made earlier.
        bool hadEdits = Project.Current.HasEdits;
        Table = GeometryKind.HasValue
            ? await DatasetUtilities.OpenDatasetAsync<FeatureClass>(DatasetName)
            : await DatasetUtilities.OpenDatasetAsync<Table>(DatasetName);
        // A failed open is only traced. The later steps then run with a null Table.
        if (Table is null) Trace.TraceWarning(StringResourceDecoder.Decrypt("", 61356) + DatasetName + StringResourceDecoder.Decrypt("", 59318));

        IGPResult result = await GeoprocessingHelpers.GetCount(Source.DataSource, null, GPExecuteToolFlags.None);
        // The progress range is set only when the count succeeds and parses as an int. Otherwise
        // the tracker is left as it is.
        if (!result.IsFailed && int.TryParse(result.ReturnValue, out int count)) cancellable.InitCancelTracker(0L, count, 1L);

        ObjectIds = await QueuedTask.Run(() => LoadObjectIds());
        await QueuedTask.Run(() => ProcessFeaturesAsync(cancellable));
        await QueuedTask.Run(() => ExecuteSynchronously(cancellable));
        await PrepareOutputAsync(DatasetName);

        if (!hadEdits && Project.Current.HasEdits) _ = await Project.Current.SaveEditsAsync();
    }

    protected virtual void ValidateSource()
    {
        if (Source.DataSource is null) throw new InvalidOperationException(HR._x.ck());
    }

    /// <summary>
    /// Copies the source rows into Table using the field map. The list it returns becomes
    /// ObjectIds.
    /// </summary>
    protected virtual List<int> LoadObjectIds() => Source.DataSource.CopyRowsTo(Table, ExtraProperties);

    protected virtual Task PrepareOutputAsync(string path)
    {
        return GeometryKind.HasValue ? MapHelpers.AddLayerAsync(path, null) : LayerSourceHelpers.AddStandaloneTableAsync(path);
    }

    protected virtual bool CanExecute(ICancelTracker cancellable)
    {
        return true;
    }

    protected virtual Task<bool> CheckSourceExistsAsync(ICancelTracker cancellable) => QueuedTask.Run(() => DatasetUtilities.DatasetExists(Source.Path, Source.Name));

    protected virtual async Task RunToolAsync(ICancelTracker cancellable)
    {
        cancellable.Message = Messages.RemovingExisting;
        // The path includes the feature dataset segment when FeatureDatasetName is set.
        string path = String.IsNullOrEmpty(Source.FeatureDatasetName)
            ? Path.Combine(Source.Path, Source.Name)
            : Path.Combine(Source.Path, Source.FeatureDatasetName, Source.Name);

        IGPResult result = await GeoprocessingHelpers.DeleteAsync(path, null);
        GeoprocessingHelpers.LogResult(result, GeoprocessingHelpers.ToolNames.DissolveTool);
        // The retry below runs only when the first delete failed and reported a warning with code
        // 110. Source.Path must also not be a datastore path and must be an existing directory.
        if (!result.IsFailed) return;
        if (!result.Messages.Any(m => m.Type == GPMessageType.Warning && m.ErrorCode == 110)) return;
        if (await DatasetUtilities.IsDatastorePathAsync(Source.Path)) return;
        if (!Directory.Exists(Source.Path)) return;

        string extension = Path.GetExtension(Source.Name);
        // When the name has no extension, the suffix is appended. When it has a different
        // extension, the suffix is added after a separator, unless the path already ends with '.',
        // as in "roads.". A matching extension leaves the path unchanged.
        if (String.IsNullOrEmpty(extension))
        {
            path += StringResourceDecoder.Decrypt("", 60680);
        }
        else if (!String.Equals(extension, StringResourceDecoder.Decrypt("", 60680)))
        {
            string separator = path[path.Length - 1] == '.' ? String.Empty : StringResourceDecoder.Decrypt("", 60218);
            path = path + separator + StringResourceDecoder.Decrypt("", 60680);
        }
        result = await GeoprocessingHelpers.DeleteAsync(path, null);
        GeoprocessingHelpers.LogResult(result, GeoprocessingHelpers.ToolNames.DissolveTool);
    }

    protected virtual async Task ProcessFeaturesAsync(ICancelTracker cancellable)
    {
        // The source-id field is only added when KeepSourceIds is set.
        if (Source.KeepSourceIds) await AddOutputFieldAsync(Source.IdFieldName, Source.DataSource, ObjectIds);
    }

    protected async Task AddOutputFieldAsync(string fieldName, DataSource inputDataset, List<int> objectIds)
    {
        // Returns without changes when no field name is given or the source has no OID field.
        if (String.IsNullOrEmpty(fieldName)) return;
        IFieldDefinition? sourceField = inputDataset.FindOidField();
        if (sourceField is null) return;

        FieldDescriptor field = new();
        field.Name = fieldName;
        field.Alias = fieldName;
        field.Type = sourceField.FieldType;
        // A source OID longer than 4 bytes is marked high precision, so AddField maps it to
        // BigInteger. For example, length 8 becomes BigInteger and length 4 becomes Integer.
        field.IsHighPrecision = sourceField.Length > 4;
        // This relies on ExecuteAsync having already set DatasetName and Table.
        if (await AddField(DatasetName!, Table!, field))
        {
            objectIds.Add(inputDataset.FindField(sourceField.Name));
        }
    }

    protected virtual async Task<string> ResolveSpatialDatasetAsync(ICancelTracker cancellable)
    {
        DataSource dataSource = Source.DataSource;
        string workspace = String.IsNullOrEmpty(Source.FeatureDatasetName) ? Source.Path : Path.Combine(Source.Path, Source.FeatureDatasetName);
        string name = Source.Name;
        DatasetCreator.DatasetResult result;
        if (GeometryKind.HasValue && dataSource is FeatureSource featureSource)
        {
            // An explicit Source.SpatialReference takes priority. Otherwise it is read from the
            // feature source.
            SpatialReference spatialReference = Source.SpatialReference ?? await QueuedTask.Run(featureSource.GetSpatialReference);
            // The source is passed as a template only when RequiresSpatialReference is true. A
            // null HasZ or HasM counts as false.
            result = await DatasetCreator.CreateFeatureClassAsync(workspace, name, GeometryKind.Value, spatialReference,
                RequiresSpatialReference ? featureSource : null, HasZ.GetValueOrDefault(), HasM.GetValueOrDefault(), null, null, cancellable);
        }
        else
        {
            // Used when GeometryKind is null or the data source is not a FeatureSource.
            result = await DatasetCreator.CreateTableAsync(workspace, name, RequiresSpatialReference ? dataSource : null, null, null, cancellable);
        }
        ExtraProperties = result.FieldMap;
        return result.OutputPath;
    }

    protected internal static async Task<bool> AddField(string path, Table table, FieldDescriptor field)
    {
        FieldType fieldType = field.Type.ToArcGisFieldType();
        // OID and GlobalID types are turned into plain Integer, BigInteger or String types, so the
        // copied values go into an ordinary field.
        if (fieldType == FieldType.OID)
        {
            fieldType = field.IsHighPrecision ? FieldType.BigInteger : FieldType.Integer;
        }
        else if (fieldType == FieldType.GlobalID) fieldType = FieldType.String;

        IReadOnlyList<Field> fields = table.GetDefinition().GetFields();
        // The name is checked against the table's existing fields, so the field that is added may
        // not be named exactly field.Name.
        string fieldName = LayerSourceHelpers.GetValidFieldName(field.Name, fieldType, fields, path);

        IGPResult r = await GeoprocessingHelpers.AddField(path, fieldName, fieldType, field.Precision, field.Scale, field.Length, field.Alias, field.IsNullable, false, String.Empty, default);
        GeoprocessingHelpers.LogResult(r, GeoprocessingHelpers.ToolNames.AddField);
        // Returns true only when the tool was neither canceled nor failed.
        return !r.IsCanceled && !r.IsFailed;
    }

    protected EditOperation CreateEditOperation(string name)
    {
        // Rejects a null, empty or whitespace name.
        if (String.IsNullOrWhiteSpace(name)) throw new ArgumentException(StringResourceDecoder.Decrypt("", 57606), StringResourceDecoder.Decrypt("", 63211));
        EditOperation op = new();
        op.Name = name;
        // Builds a short operation that changes no selection and shows no progress or cancel
        // message.
        op.SelectNewFeatures = false;
        op.EditOperationType = EditOperationType.Short;
        op.ProgressMessage = null;
        op.CancelMessage = null;
        op.SelectModifiedFeatures = false;
        return op;
    }
}
