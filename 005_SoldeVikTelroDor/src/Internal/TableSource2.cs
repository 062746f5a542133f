/*
 * Concrete data sources built on MapSource and IDataSource. TableSource2 keeps its field list and
 * editability from construction, and hands its row and selection counts to deferred values whose
 * methods query on the worker thread. RasterSource reads its spatial reference once and its extent
 * afresh on each load. DatastoreSource and PathSource describe themselves as containers keyed by
 * their path.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Parameters;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.Internal;

internal class TableSource2 : MapSource, IRowSource2, IFeatureSource, IDataSource, IFieldSource
{
    private readonly bool canEditData;
    private readonly FeatureSource3 tableItem;
    private readonly IFieldDefinition[] fields;
    private readonly IValueAsync<long> rowCount;
    private readonly IValueAsync<bool> hasSelectedRows;
    private readonly IValueAsync<long> selectedCount;

    internal TableSource2(FeatureSource3 tableItem) : base((ILayer)tableItem)
    {
        this.tableItem = tableItem;
        var displayTable = EnvelopeExtractor.cgqk<IDisplayTable>(aldg.ewgd(this));
        fields = albd.ewbx(DisplayFieldListProvider.drgu(displayTable));
        // canEditData is fixed here, but IsEditable also requires a second check made on every
        // access, so both must hold.
        canEditData = aldh.ewgf(displayTable);
        // Each count is handed over as a method rather than a value, and those methods run their
        // queries through QueuedTask.Run.
        rowCount = DeferredFactory.Create<long>(ComputeRowCountAsync, false);
        hasSelectedRows = DeferredFactory.Create<bool>(HasSelectedRowsAsync, false);
        selectedCount = DeferredFactory.Create<long>(ComputeSelectedCountAsync, false);
    }


    public FeatureSource3 Rows => tableItem;

    public IFieldDefinition[] Fields => fields;

    public IValueAsync<long> ObjectCount => rowCount;

    public bool IsSorted => false;


    /// <summary>
    /// Evaluated on every access: true as soon as any item reports the OID field type, false when
    /// none does or the sequence is empty.
    /// </summary>
    public bool HasObjectId => aldi.ewgh(this).Any(a => InstanceHolder0629.ctce(a) == FieldType.OID);


    public bool IsEditable => aldj.ewgj(aldg.ewgd(this)) && canEditData;
    public IValueAsync<bool> HasSelectedRows => hasSelectedRows;
    public IValueAsync<long> SelectedCount => selectedCount;

    internal long ComputeRowCount()
    {
        var item = aldg.ewgd(this);
        var displayTable = item is null ? null : EnvelopeExtractor.cgqk<IDisplayTable>(item);
        var table = displayTable is null ? null : DisplayTableHelper.drig(displayTable);
        // A missing item, display table or table all end here, so an unresolved layer counts as
        // zero rows rather than throwing.
        if (table is null)
            return 0L;

        var definitionQueries = displayTable as ITableDefinitionQueries;
        var filter = new QueryFilter();
        // When the display table does not implement ITableDefinitionQueries, null is passed in
        // place of a definition query.
        wfd.dskg(filter, definitionQueries is null ? null : aldk.ewgl(definitionQueries));
        return aldl.ewgn(table, filter);
    }

    /// <remarks>Must be called from the worker thread!</remarks>
    internal long ComputeSelectedCount()
    {
        // Every failure, including one from the count query, is swallowed and reported as zero
        // selected rows.
        try
        {
            var item = aldg.ewgd(this);
            var displayTable = item is null ? null : EnvelopeExtractor.cgqk<IDisplayTable>(item);
            var selection = displayTable is null ? null : InstanceHolder06312.dtbc(displayTable);
            if (selection is null)
                return 0L;

            var selectedRows = InstanceHolder06412.dtbe(selection);
            // Zero or negative counts are returned as they are and skip the query, so an empty
            // selection returns 0 without touching the table.
            if (selectedRows <= 0L)
                return selectedRows;

            var defQueries = displayTable as ITableDefinitionQueries;
            // Without definition queries, or when this check on the query expression is true, the
            // selection's own count is the answer.
            if (defQueries is null || gvd.cnwv(aldk.ewgl(defQueries)))
                return selectedRows;

            // Otherwise the definition query and the selection are placed on one filter, and the
            // rows matching it are counted in the underlying table.
            var filter = new QueryFilter();
            wfd.dskg(filter, aldk.ewgl(defQueries));
            whw.dsps(filter, InstanceHolder337.ebhu(selection));
            return aldl.ewgn(DisplayTableHelper.drig(displayTable), filter);
        }
        catch
        {
            return 0L;
        }
    }

    private Task<long> ComputeRowCountAsync() => QueuedTask.Run(() => ComputeRowCount(), TaskCreationOptions.None);

    private async Task<bool> HasSelectedRowsAsync()
    {
        var result = await aldm.ewgp(this);
        // Only a strictly positive count means selected rows exist; zero or a negative value gives
        // false.
        return result > 0L;
    }

    /// <summary>
    /// Runs ComputeSelectedCount through QueuedTask.Run, which satisfies its worker-thread
    /// requirement.
    /// </summary>
    private Task<long> ComputeSelectedCountAsync() => QueuedTask.Run(() => ComputeSelectedCount(), TaskCreationOptions.None);
}


internal sealed class RasterSource(IFeatureLayer rasterItem) : MapSource(rasterItem), IProjectedDataSource, IFeatureSource, IDataSource, IRasterDataSource
{
    private readonly IFeatureLayer item = rasterItem;
    private readonly SoldeVik.TelroDor.Objects.Geometry.ISpatialReference spatialReference =
        SingletonHolder23412.dyag(LayerSpatialReferenceReader.drha(EnvelopeExtractor.cgqk<Layer>(rasterItem)));


    public IFeatureLayer RasterItem => item;


    /// <summary>
    /// Not cached: each call reads the extent again on the worker thread, whereas FeatureSource2
    /// stores the extent it last loaded.
    /// </summary>
    public Task<IEnvelope> LoadInfoAsync()
    {
        return QueuedTask.Run(() => ReadExtent(), TaskCreationOptions.None);
    }


    public SoldeVik.TelroDor.Objects.Geometry.ISpatialReference SpatialReference => spatialReference;

    SoldeVik.TelroDor.Objects.Geometry.ISpatialReference IProjectedDataSource.ProjectionReference => spatialReference;

    public override Task<DataSourceDescriptor> DescribeAsync() => Task.FromResult(new DataSourceDescriptor { Type = XtDatasetType.RasterDataset });

    private IEnvelope ReadExtent()
    {
        var layer = EnvelopeExtractor.cgqk<BasicRasterLayer>(aern.ejio(this));
        return EnvelopeJsonSerializer.ejwg(acry.efjk(layer, false));
    }
}


[DebuggerDisplay("{GetType().Name} - {DataSourcePath}")]
internal sealed class DatastoreSource : IDataSource
{
    protected IRecordProperties handle;
    private readonly Datastore datastore;
    private readonly FeatureDatasetDefinition datasetDefinition;
    private readonly string dataSourcePath;

    internal DatastoreSource(string path, Datastore datastore, FeatureDatasetDefinition datasetDefinition = null)
    {
        this.datastore = datastore;
        this.datasetDefinition = datasetDefinition;
        dataSourcePath = path;
        // Record properties are read from the datastore once and returned by GetPropertiesAsync
        // for the object's lifetime.
        handle = aldo.ewgt(datastore);
    }

    internal Datastore Datastore => datastore;
    internal FeatureDatasetDefinition DatasetDefinition => datasetDefinition;


    public string DataSourcePath => dataSourcePath;

    public string Identifier => dataSourcePath;

    public Task<string> GetTextAsync()
    {
        return Task.FromResult(aldp.ewgv(this));
    }

    public Task<Dictionary<string, string>> GetPropertiesAsync()
    {
        return InstanceHolder0879.ctec(handle);
    }

    public Task<DataSourceDescriptor> DescribeAsync()
    {
        var result = DataSourceDescriptorFactory.cvji();
        InstanceHolder7.evhz(result, XtDatasetType.Container);
        return Task.FromResult(result);
    }
}

[DebuggerDisplay("{GetType().Name} - {DataSourcePath}")]
internal sealed class PathSource(string path) : IDataSource
{
    private readonly string dataSourcePath = path;

    public string DataSourcePath => dataSourcePath;

    public string Identifier => dataSourcePath;

    public Task<string> GetTextAsync()
    {
        return Task.FromResult(aldq.ewgx(this));
    }

    public Task<Dictionary<string, string>> GetPropertiesAsync()
    {
        // A plain path has no record properties, so this completes with null rather than an empty
        // dictionary, and callers must check for it.
        return Task.FromResult<Dictionary<string, string>>(null);
    }

    public Task<DataSourceDescriptor> DescribeAsync()
    {
        var result = DataSourceDescriptorFactory.cvji();
        InstanceHolder7.evhz(result, XtDatasetType.Container);
        return Task.FromResult(result);
    }
}
