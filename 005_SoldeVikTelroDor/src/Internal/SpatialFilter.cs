/*
 * Holds settable spatial query settings: an envelope extent, a relationship, a tolerance, a row
 * limit and a start index.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SpatialFilter : SpatialReferenceBase
    {
        public Envelope Extent { get; set; }

        public SortOrderKind Relationship { get; set; }

        public double Tolerance { get; set; }

        public long RowLimit { get; set; }
        
        /// <summary>
        /// Nullable, so the start index can be left unset.
        /// </summary>
        public int? StartIndex { get; set; }
    }
}
