using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A loaded GPX data source, as the plug-in reads it.
/// </summary>
public abstract class Dataset
{
    public abstract IEnumerable<GpxFeatureType> ListFeatureTypes();

    public abstract IEnumerable<ColumnSpec> ListFields(GpxFeatureType featureType, bool commonOnly);

    public abstract IEnumerable<GpxPoint> ReadPoints(GpxFeatureType featureType);

    public abstract IEnumerable<GpxFeature> Select(GpxFeatureType featureType);
}
