/*
 * Wraps a geometry layer as a feature data source. The spatial reference, shape type and Z/M flags
 * are read once in the constructor and kept for the object's lifetime. The extent stays null until
 * LoadInfoAsync completes, and Info and Extent both return whatever that call last stored.
 * DescribeAsync reports a feature class tagged with the shape type.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Geometry;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal sealed class FeatureSource2 : TableSource2, IProjectedDataSource, IFeatureSource, IDataSource, IGeometryDataSource, IFieldSource, ISpatialDataSource
{
    private readonly IGeometryLayer item;
    private readonly GeometryType shapeType;
    private readonly bool hasZ;
    private readonly bool hasM;
    private IEnvelope info;
    private readonly SoldeVik.TelroDor.Objects.Geometry.ISpatialReference spatialReference;

    internal FeatureSource2(IGeometryLayer item) : base(item)
    {
        this.item = item;
        var featureLayer = EnvelopeExtractor.cgqk<FeatureLayer>(item);
        spatialReference = SingletonHolder23412.dyag(LayerSpatialReferenceReader.drha(featureLayer));
        shapeType = StaticHolder429.cxeq(item);
        // The definition is disposed as soon as the Z and M flags are read, so only the two
        // booleans outlive the constructor.
        using (FeatureClassDefinition definition = InstanceHolder04613.dszu(FeatureLayerSourceReader.drhi(featureLayer)))
        {
            hasZ = vqf.drgm(definition);
            hasM = vqg.drgo(definition);
        }
    }


    public IGeometryLayer Item => item;


    public GeometryType ShapeType => shapeType;

    public bool HasZ => hasZ;

    public bool HasM => hasM;
    public IEnvelope Info => info;

    public async Task<IEnvelope> LoadInfoAsync(bool reload)
    {
        // The reload flag is passed through unchanged, and the result replaces any extent loaded
        // earlier.
        info = await alde.ewfz(aldd.ewfx(this), reload);
        return info;
    }


    public SoldeVik.TelroDor.Objects.Geometry.ISpatialReference SpatialReference => spatialReference;

    SoldeVik.TelroDor.Objects.Geometry.ISpatialReference IProjectedDataSource.ProjectionReference => spatialReference;

    public bool IsGeometric => true;

    public IEnvelope Extent => info;

    public override Task<DataSourceDescriptor> DescribeAsync()
    {
        var descriptor = new DataSourceDescriptor { Type = XtDatasetType.FeatureClass };
        descriptor.Subtypes[DataSourceSubtype.GeometryType] = (int)ShapeType;
        return Task.FromResult(descriptor);
    }
}
