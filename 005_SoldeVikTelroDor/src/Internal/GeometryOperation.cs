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
        FilteredRowWriter writer = new FilteredRowWriter(Source.Table, Source.Definition, null);
        writer.SortFields = Source.SortCollection.ToFieldList();
        writer.ObjectIds = ObjectIds;
        writer.WhereClause = Source.WhereClause;
        writer.SetGeometryType(GeometryType);
        writer.Execute(cancelTracker, null);
    }
}
