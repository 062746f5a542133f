/*
 * Runs a polygon job that builds a RowExtentProcessor over the source feature class and executes
 * it against the target feature class inside an edit operation. When the source extent is not
 * empty, it is projected into the source's spatial reference and used as an intersects filter.
 * Inside the edit callback the target is invalidated before and after processing, and the
 * operation's result is awaited through EnsureSucceeded(true).
 */
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal sealed class SpatialFeatureExporter : FeatureImporter<WeightSettings>
{
    public SpatialFeatureExporter(WeightSettings settings) : base(GeometryType.Polygon, settings)
    {
    }

    protected override async Task ProcessAsync(ICancelTracker cancelTracker)
    {
        var sr = Source.FeatureSource.GetSpatialReference();
        Envelope tileRect = null;
        SpatialQueryFilter tileFq = null;
        // With an empty extent, tileFq and tileRect stay null, and both are still passed to the
        // processor as null.
        if (!Source.Extent.IsEmpty)
        {
            tileRect = GeometryExtensions.ProjectTo<Envelope>(Source.Extent, sr);
            tileFq = new SpatialQueryFilter();
            tileFq.FilterGeometry = tileRect;
            tileFq.SpatialRelationship = SpatialRelationship.Intersects;
            tileFq.OutputSpatialReference = sr;
        }
        // One settings object is built per object id, and the array is filled before the callback
        // runs.
        var items = ObjectIds.Select(id => new FieldCapitalizationSettings(id)).ToArray();
        var fc = GetTargetFeatureClass();
        var processor = new RowExtentProcessor(Source.FeatureSource, Source.WeightFieldName, tileFq, tileRect, Source.UseSelection, Source.FilterEnabled);
        processor.Target = fc;
        processor.Buffer = items;
        processor.Tolerance = Source.Weight;
        var op = CreateEditOperation("UpdateFeceFromKmlID");
        op.Callback(ed =>
        {
            ed.Invalidate(fc);
            processor.Execute(cancelTracker, null);
            ed.Invalidate(fc);
        }, fc);
        await op.ExecuteAsync().EnsureSucceeded(true);
    }
}
