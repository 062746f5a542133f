using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The extent that the spatial data sources of a list cover together.
/// </summary>
internal static class SourceExtent
{
    /// <summary>
    /// The union of the sources' extents, each projected to the spatial reference when one is given; null when no source has an extent.
    /// </summary>
    public static Task<IEnvelope> GetExtentAsync(IEnumerable<IDataSource> sources, SpatialReference spatialReference) => QueuedTask.Run(() =>
    {
        Envelope extent = null;
        foreach (ISpatialDataSource source in sources.OfType<ISpatialDataSource>())
        {
            Envelope envelope = EnvelopeExtractor.Unwrap<Envelope>(source.Extent);
            if (envelope == null)
            {
                continue;
            }
            if (spatialReference != null)
            {
                envelope = (Envelope)GeometryEngine.Instance.Project(envelope, spatialReference);
            }
            extent = extent == null ? envelope : extent.Union(envelope);
        }
        return EnvelopeJsonSerializer.FromEnvelope(extent);
    });
}
