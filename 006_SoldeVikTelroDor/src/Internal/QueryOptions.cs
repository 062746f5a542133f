/*
 * Holds query settings plus the inherited spatial reference; PolygonResultBuffer.WriteQuery reads
 * it to build export options, a stage and an extent.
 */
using ArcGIS.Core.Geometry;
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class QueryOptions : SpatialReferenceBase
    {
        /// <summary>
        /// Auto until a caller sets Mode.
        /// </summary>
        private ActivationMode mode = ActivationMode.Auto;

        /// <summary>
        /// Default tolerance when a caller sets none.
        /// </summary>
        private double tolerance = 1.1;

        private Envelope extent;

        private GeometryType geometryType;

        /// <summary>
        /// Both flags start false.
        /// </summary>
        private bool simplify;

        private bool densify;

        public Envelope Extent
        {
            get { return extent; }
            set { extent = value; }
        }

        public GeometryType GeometryType
        {
            get { return geometryType; }
            set { geometryType = value; }
        }

        public ActivationMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public double Tolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }

        public bool Simplify
        {
            get { return simplify; }
            set { simplify = value; }
        }

        public bool Densify
        {
            get { return densify; }
            set { densify = value; }
        }
    }
}
