/*
 * Runs a sort load synchronously by building a FilteredRowWriter from the SortState's data source
 * and selection flag. It is fed the target table, the sort specifications, object ids, where
 * clause and geometry kind, then executed with the caller's cancel tracker.
 */
#nullable disable
namespace SoldeVik.TelroDor.Internal;

using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

internal sealed class GeometryOperation : DataLoaderBase<SortState>
{
    public GeometryOperation(GeometryType? geometryType, SortState sortState) : base(geometryType, sortState)
    {
    }

    protected override void ExecuteSynchronously(ICancelTracker cancelTracker)
    {
        FilteredRowWriter writer = new FilteredRowWriter(Source.DataSource, Source.UseSelection, null);
        writer.Target = Table;
        writer.FieldDescriptors = Source.SortCollection.ToFieldList();
        writer.FieldIndexes = ObjectIds;
        writer.WhereClause = Source.WhereClause;
        writer.SetGeometryType(GeometryKind);
        writer.Execute(cancelTracker, null);
    }
}
