/*
 * Opens feature classes through four datastore openers and accepts one only when its shape type,
 * mapped to a GeometryType, is allowed by the set given to the constructor.
 */
namespace SoldeVik.TelroDor.Internal;

using System.Collections.Generic;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Objects.Geometry;

internal class FeatureClassLoader : DatasetLoader<FeatureClass>
{
    private readonly HashSet<GeometryType> _geometryTypes = [];

    private readonly IReadOnlyList<IDatastoreOpener> _requiredItems = [new GdbDatastoreOpener(), new FileGeodatabaseProvider(), new FileSystemDatastoreProbe(), new GeodatabaseFileOpener()];

    public FeatureClassLoader(IEnumerable<GeometryType>? geometryTypes)
    {
        if (geometryTypes is not null)
        {
            foreach (GeometryType geometryType in geometryTypes)
            {
                this._geometryTypes.Add(geometryType);
            }
        }
    }

    protected override IReadOnlyList<IDatastoreOpener> RequiredItems
        => this._requiredItems;

    protected override bool Accepts(FeatureClass dataset)
        => this.IsGeometryAllowed(dataset.GetDefinition().GetShapeType().ToGeometryType());

    public bool IsGeometryAllowed(GeometryType geometryType)
    {
        // An empty set allows any geometry, so passing null or no types to the constructor turns
        // filtering off, and repeated types collapse into one entry in the HashSet.
        return this._geometryTypes.Count == 0 || this._geometryTypes.Contains(geometryType);
    }
}
